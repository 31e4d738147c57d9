using System;
using System.Linq;
using System.Text.RegularExpressions;
using Unity.IO.Compression;
using Xunit;

public class LibraryTests : GameTest
{
	[Fact]
	public void FacebookAdaptersInitializeRequestAndShow()
	{
		Do("adnetworks placement-1");
		string printed = Printed();
		foreach (var adapter in new[] { "CAFacebookInterstitial", "CAFacebookRewardedVideo" })
		{
			Assert.Contains(adapter + " initialized: True", printed);
#if UNITY_IOS
			Assert.Contains(adapter + " available: True", printed);
			Assert.Contains(adapter + " showAd: True", printed);
#else
			Assert.Contains(adapter + " available: False", printed);
			Assert.Contains(adapter + " showAd: False", printed);
#endif
		}
#if UNITY_IOS
		foreach (var network in new[] { "FACEBOOKINTERSTITIAL INTERSTITIAL", "FACEBOOKREWARDEDVIDEO REWARDED" })
		{
			Assert.Matches("ConsoliAds: " + network + " load success(.|\n)*ConsoliAds: " + network + " shown\r?\nConsoliAds: " + network + " closed", printed);
		}
#else
		Assert.DoesNotContain("ConsoliAds:", printed);
#endif
	}

#if UNITY_IOS
	[Fact]
	public void AnEmptyAdUnitFailsToLoad()
	{
		Do("adnetworks");
		string printed = Printed();
		Assert.Equal(2, Regex.Matches(printed, "load failed").Count);
		Assert.Equal(2, Regex.Matches(printed, "available: False").Count);
		Assert.Equal(2, Regex.Matches(printed, "showAd: False").Count);
	}
#endif

	[Fact]
	public void SupersonicStartsOnceAndPassesConsentOnEveryCall()
	{
		Do("supersonic key-1 true");
		Assert.Equal(new[] { "consent True", "app started", "client-side callbacks True", "integration checked", "init key-1" },
			Printed().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Trim().Replace("IronSource: ", "")));
		Do("supersonic key-2 false");
		Assert.Equal("IronSource: consent False", Printed().Trim());
	}

	[Fact]
	public void StoredBlocksReadBackAcrossSeveralBlocks()
	{
		string text = string.Concat(Enumerable.Repeat("oil truck ", 10));
		Do("store " + text);
		string printed = Printed();
		Assert.Equal(5, Regex.Matches(printed, "Block: ").Count);
		Assert.Contains("Reads back: " + text.Trim(), printed);
	}

	[Fact]
	public void EmptyInputGivesJustTheFinalBlock()
	{
		Do("store");
		Assert.Equal(new[] { "Block: 010000FFFF", "Reads back:" }, Printed().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.TrimEnd()));
	}

	[Fact]
	public void RestoredInputWritesTheSameBlockAgain()
	{
		var input = new DeflateInput { Buffer = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray(), Count = 100 };
		var state = input.DumpState();
		byte[] Block()
		{
			var block = new byte[32];
			var output = new OutputBuffer();
			output.UpdateBuffer(block);
			new CopyEncoder().GetBlock(input, output, false);
			return block[..output.BytesWritten];
		}
		var first = Block();
		input.RestoreState(state);
		Assert.Equal(first, Block());
		Assert.Equal(74, input.Count);
	}
}

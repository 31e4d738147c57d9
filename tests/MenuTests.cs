/*
 * Plays the main menu and the level selection through the same command player. It checks the ads
 * printed there (banner, interstitial, rewarded and exit), the store links, the purchases and
 * which level buttons are open. Open reads a button through the handler's level array, whose
 * indexes start at zero, so index 2 is Level 3. Tests that need levels unlocked set unlockLevel
 * before they click Play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	static Level_Selection_Script_Handler Selection => Get<Level_Selection_Script_Handler>("Level Selection");

	/// <summary>
	/// A level counts as open only when its button is interactable and its image is fully opaque;
	/// either one alone is not enough.
	/// </summary>
	static bool Open(int index) => Selection.level[index].GetComponent<Button>().interactable && Selection.level[index].GetComponent<Image>().color.a == 1;

	[Fact]
	public void MenuOpensWithBannerAndLoadingScreen()
	{
		Start("Main_Menu");
		Assert.Contains("Ad: banner", Printed());
		var loading = Find("Loading").transform;
		// Of the loading screen's first three children only the first is active at the start; the
		// second is active by 0.25 seconds and the whole screen is gone by 0.75.
		Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => loading.GetChild(i).gameObject.activeSelf));
		Do("wait 0.25");
		Assert.True(loading.GetChild(1).gameObject.activeSelf);
		Do("wait 0.5");
		Assert.Null(Find("Loading"));
	}

	[Fact]
	public void BackFromALevelShowsAnInterstitialHalfASecondLater()
	{
		// Home is pressed from the pause dialog; the interstitial is not printed 0.4 seconds later
		// but has been by 0.6.
		Start("Level1", "key escape", "click Home", "wait 0.4");
		Assert.DoesNotContain("Ad: interstitial 1", Printed());
		Do("wait 0.2");
		Assert.Contains("Ad: interstitial 1", Printed());
	}

	[Fact]
	public void PlayOpensTheLevelSelectionKeepingTheMusic()
	{
		Start("Main_Menu", "click Play");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		// MM is still found after the change to LevelSelection; loading a level, as
		// AnOpenLevelLoadsAndALockedOneCannotBePressed shows, leaves no MM.
		Assert.NotNull(Find("MM"));
	}

	[Fact]
	public void ArrowSlidesTheExtraButtonsUpAndDown()
	{
		Start("Main_Menu", "click Arrow");
		var panel = Get<Animator>("Extra Buttons");
		Assert.True(panel.GetBool("pop_up"));
		Assert.Equal("arrow_down", Get<Image>("Arrow").sprite.name);
		// The second click sets pop_down, clears pop_up and swaps the sprite back; the panel is
		// still there at 0.9 seconds and gone by 1.1.
		Do("click Arrow", "wait 0.9");
		Assert.True(panel.GetBool("pop_down") && !panel.GetBool("pop_up"));
		Assert.Equal("arrow_up", Get<Image>("Arrow").sprite.name);
		Do("wait 0.2");
		Assert.Null(Find("Extra Buttons"));
	}

	[Fact]
	public void RateAndMoreAppsOpenTheStore()
	{
		Start("Main_Menu", "click Arrow", "click Rate", "click More Apps");
		string printed = Printed();
		Assert.Contains("Open URL: market://details?id=" + Application.identifier, printed);
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=", printed);
	}

	[Fact]
	public void RemoveAdsIsRefusedUnpaidAndRemovesEveryAdOncePaid()
	{
		// GameTest's constructor sets paid to false, so this first purchase fails; once paid, no
		// line containing "Ad:" is printed through the menu, the selection and back, not even the
		// exit ad that the Escape key gives in BackKeyShowsTheExitAd.
		Start("Main_Menu", "click Remove Ads");
		Assert.Contains("Remove ads purchase Failed", Printed());
		Assert.NotNull(Find("Remove Ads"));
		GSSInAppPurchases.paid = true;
		Do("click Remove Ads", "key escape");
		Assert.Null(Find("Remove Ads"));
		Do("click Play", "click Back", "wait 1");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Assert.DoesNotContain("Ad:", Printed());
		Assert.Null(Find("Remove Ads"));
	}

	[Fact]
	public void BackKeyShowsTheExitAd()
	{
		Start("Main_Menu", "key escape");
		Assert.Contains("Ad: exit ad", Printed());
	}

	[Fact]
	public void SelectionOpensTheFirstUnlockedLevelsBehindALoadingOverlay()
	{
		Start("Main_Menu");
		// With unlockLevel 3, indexes 0 to 2 open and index 3 stays locked; the overlay is up at
		// 0.1 seconds and gone by 2.1.
		PlayerPrefs.SetInt("unlockLevel", 3);
		Do("click Play", "wait 0.1");
		Assert.NotNull(Find("Loading"));
		Assert.True(Open(0) && Open(2) && !Open(3));
		Do("wait 2");
		Assert.Null(Find("Loading"));
	}

	[Fact]
	public void OffersHideWhenEveryLevelIsOpen()
	{
		Start("Main_Menu");
		// With all eight levels open, both the video offer and Unlock All are hidden.
		PlayerPrefs.SetInt("unlockLevel", 8);
		Do("click Play", "wait 0.1");
		Assert.Null(Find("Watch Video"));
		Assert.Null(Find("Unlock All"));
		Assert.True(Open(7));
	}

	[Fact]
	public void PagesTurnAndTheVideoOfferFollowsTheFirstLockedPage()
	{
		Start("Main_Menu");
		PlayerPrefs.SetInt("unlockLevel", 2);
		// With unlockLevel 2 the video offer shows only on Level 3, the first locked page; Level
		// 7, reached back from Level 8, is also locked but shows no offer.
		Do("click Play", "click Right");
		Assert.Null(Find("Watch Video"));
		Do("click Right");
		Assert.NotNull(Find("Level 3"));
		Assert.NotNull(Find("Watch Video"));
		Do("click Right", "click Right", "click Right", "click Right", "click Right", "click Right");
		Assert.NotNull(Find("Level 8"));
		Do("click Left");
		Assert.NotNull(Find("Level 7"));
		Assert.Null(Find("Watch Video"));
	}

	[Fact]
	public void AnOpenLevelLoadsAndALockedOneCannotBePressed()
	{
		// Without unlockLevel set, Level 2 is locked, so the click prints a refusal instead of
		// loading the level.
		Start("Main_Menu", "click Play", "click Right", "click Level 2");
		Assert.Contains("Can't tap Level 2: locked", Printed());
		Do("click Left", "click Level 1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Null(Find("MM"));
	}

	[Fact]
	public void WatchingTheVideoOpensTheNextLevel()
	{
		// One rewarded video opens exactly one more level: unlockLevel becomes 2, Level 3 stays
		// locked and the offer disappears.
		Start("Main_Menu", "click Play", "click Watch Video");
		Assert.Contains("Ad: rewarded video", Printed());
		Assert.True(Open(1) && !Open(2));
		Assert.Equal(2, PlayerPrefs.GetInt("unlockLevel"));
		Assert.Null(Find("Watch Video"));
	}

	[Fact]
	public void UnlockAllIsRefusedUnpaidAndOpensEveryLevelOncePaid()
	{
		// Unpaid, the purchase fails and Level 2 stays locked; once paid, all eight levels open
		// and the button is removed.
		Start("Main_Menu", "click Play", "click Unlock All");
		Assert.Contains("Purchase Failedunlock_all_levels", Printed());
		Assert.False(Open(1));
		GSSInAppPurchases.paid = true;
		Do("click Unlock All");
		Assert.True(Enumerable.Range(0, 8).All(Open));
		Assert.Null(Find("Unlock All"));
	}

	[Fact]
	public void BackButtonAndBackKeyReturnToTheMenu()
	{
		// Both the Back button and the Escape key lead from LevelSelection back to Main_Menu.
		Start("Main_Menu", "click Play", "click Back");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
		Do("click Play", "key escape");
		Assert.Equal("Main_Menu", Application.loadedLevelName);
	}
}

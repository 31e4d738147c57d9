using System;

namespace Unity.IO.Compression
{
	/// <summary>
	/// Writes deflate stored (uncompressed) blocks. Each block is a 3-bit header, padding to a byte
	/// boundary, LEN and its complement NLEN, then the raw bytes.
	/// </summary>
	internal class CopyEncoder
	{
		// We need to pad compressedByteStream with 5 bytes at the end: 1 for the header, 4 for len and nlen.
		const int PaddingSize = 5;
		// Storable blocks have up to 64K-1 bytes of data, so make sure we've got enough free space to add another.
		const int MaxUncompressedBlockSize = 65536;

		public CopyEncoder()
		{
		}

		public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
		{
			int length = 0;
			if (input != null)
			{
				// The amount copied is limited by the input left and the output space that remains
				// after the 5-byte header and length fields.
				length = Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);

				// Need an extra 5 bytes for the deflate block header, but must subtract the bits we already have in the buffer.
				if (length > MaxUncompressedBlockSize - PaddingSize)
				{
					length = MaxUncompressedBlockSize - PaddingSize;
				}
			}

			if (isFinal)
			{
				output.WriteBits(3, 1 /* Final stored block header */);
			}
			else
			{
				output.WriteBits(3, 0 /* Stored block header */);
			}
			// Stored blocks need byte alignment after the header, so the partial byte is flushed
			// before LEN is written.
			output.FlushBits();
			WriteLenNLen((ushort)length, output);

			// A null or empty input still writes a zero-length block, which is used to flush or
			// end the stream.
			if (input == null || length <= 0) return; // No copying needed, just flushing the header
			output.WriteBytes(input.Buffer, input.StartIndex, length);
			input.ConsumeBytes(length);
		}

		private void WriteLenNLen(ushort len, OutputBuffer output)
		{
			output.WriteUInt16(len);
			// NLEN is the one's complement of LEN; for example, LEN 0x0005 gives NLEN 0xFFFA. A
			// reader checks the two against each other.
			output.WriteUInt16((ushort)~len);
		}
	}
}

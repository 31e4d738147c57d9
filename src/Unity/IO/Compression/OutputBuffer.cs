using System;

namespace Unity.IO.Compression
{
	/// <summary>
	/// The deflate output: bits are packed least significant first, bytes go into the array that the
	/// caller hands over with UpdateBuffer.
	/// </summary>
	internal class OutputBuffer
	{
		private byte[] byteBuffer;
		private int pos;
		private uint bitBuf;
		private int bitCount;

		internal void UpdateBuffer(byte[] output)
		{
			this.byteBuffer = output;
			this.pos = 0;
		}

		internal int BytesWritten
		{
			get { return this.pos; }
		}

		internal int FreeBytes
		{
			get { return this.byteBuffer.Length - this.pos; }
		}

		/// <summary>
		/// Bytes that the bits still held may take once flushed, counting one more for the bits of
		/// the next header, so that a writer that reserves this many never runs past the array.
		/// </summary>
		internal int BitsInBuffer
		{
			get { return (this.bitCount / 8) + 1; }
		}

		internal void WriteBits(int n, uint bits)
		{
			this.bitBuf |= bits << this.bitCount;
			this.bitCount += n;
			while (this.bitCount >= 8)
			{
				this.byteBuffer[this.pos++] = (byte)this.bitBuf;
				this.bitBuf >>= 8;
				this.bitCount -= 8;
			}
		}

		/// <summary>
		/// Writes out the partial byte, padded with zero bits.
		/// </summary>
		internal void FlushBits()
		{
			if (this.bitCount > 0)
			{
				this.byteBuffer[this.pos++] = (byte)this.bitBuf;
				this.bitBuf = 0;
				this.bitCount = 0;
			}
		}

		internal void WriteUInt16(ushort value)
		{
			this.byteBuffer[this.pos++] = (byte)value;
			this.byteBuffer[this.pos++] = (byte)(value >> 8);
		}

		internal void WriteBytes(byte[] byteArray, int offset, int count)
		{
			Array.Copy(byteArray, offset, this.byteBuffer, this.pos, count);
			this.pos += count;
		}
	}
}

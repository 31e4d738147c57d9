/*
 * Tracks the unread window of an input byte array as a start index and a count; callers such as
 * CopyEncoder read from it and then advance it with ConsumeBytes.
 */
namespace Unity.IO.Compression
{
	internal class DeflateInput
	{
		/* Buffer containg input data. */
		private byte[] buffer;
		/* Number of bytes in input buffer. */
		private int count;
		/* Points to the start of the input buffer. */
		private int startIndex;

		public DeflateInput()
		{
		}
		internal byte[] Buffer
		{
			get
			{
				return this.buffer;
			}
			set
			{
				this.buffer = value;
			}
		}

		internal int Count
		{
			get
			{
				return this.count;
			}
			set
			{
				this.count = value;
			}
		}

		internal int StartIndex
		{
			get
			{
				return this.startIndex;
			}
			set
			{
				this.startIndex = value;
			}
		}

		/// <summary>
		/// Moves the window forward: with StartIndex 10 and Count 100, consuming 30 gives 40 and
		/// 70.
		/// </summary>
		internal void ConsumeBytes(int n)
		{
			this.startIndex += n;
			this.count -= n;
		}

		/// <summary>
		/// InputState is a struct, so the returned value is a copy. It holds only the position and
		/// not the buffer, so RestoreState rewinds within the same array.
		/// </summary>
		internal InputState DumpState()
		{
			InputState state;
			state.count = this.count;
			state.startIndex = this.startIndex;
			return state;
		}

		internal void RestoreState(InputState state)
		{
			this.count = state.count;
			this.startIndex = state.startIndex;
		}
		internal struct InputState
		{
			internal int count;
			internal int startIndex;
		}
	}
}

/*
 * Buffers data in both directions between a native caller and the managed side through one shared
 * instance. Put copies raw native bytes into a byte-by-byte receive queue, and ReceiveFromCu
 * rebuilds telegrams from it, remembering a found type byte in mLastGeniTypeFromCu between calls.
 * TransmitToCu queues whole byte arrays, and Get hands them out one per call into native memory.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace display_viewer.com
{
	public class GeniDllStub
	{
		private static GeniDllStub mInstance = null;
		private static readonly int MAX_QUEUED_TELEGRAMS = 10;
		private static readonly byte GENITYPE_NOT_FOUND = 0;

		private Queue mTxBuf = new Queue(MAX_QUEUED_TELEGRAMS);
		private Queue mRxBuf = new Queue(); // default constructor has no size limit
    private byte mLastGeniTypeFromCu = GENITYPE_NOT_FOUND;
    
    public static GeniDllStub GetInstance()
    {
      if (mInstance == null)
      {
        mInstance = new GeniDllStub();
      }
      return mInstance;
    }

    private GeniDllStub()
    {
    }

		public int MaxTelegramSize
		{
			// Gives 259 bytes, so the receive queue limit checked in Put is 10 * 259 = 2590 bytes.
			get { return 2 + 255 + 2; }
		}

		public int MinTelegramSize
		{
			get { return 6; }
		}

		// -------------------------------------------------------------------

		public bool Put(IntPtr pSrcBuf, uint len)
		{
			byte[] dataBlock = new byte[len];

			Marshal.Copy(pSrcBuf, dataBlock, 0, (int)len);

			lock (mRxBuf)
			{
				// The limit is checked before adding, so one block can push the count past 2590;
				// the next Put then clears everything and drops its own block.
				if (mRxBuf.Count < (MAX_QUEUED_TELEGRAMS * MaxTelegramSize))
				{
					for (int i = 0; i < len; i++)
					{
						mRxBuf.Enqueue(dataBlock[i]);
					}
				}
				else
				{
					mRxBuf.Clear();
				}
			}

			return mRxBuf.Count <= MaxTelegramSize;
		}

		// -------------------------------------------------------------------

		public uint Get(IntPtr pDestBuf, uint maxCount)
		{
			byte[] txBlock = null;
			int len = 0;

			if (mTxBuf.Count > 0)
			{
				lock (mTxBuf)
				{
					txBlock = (byte[])mTxBuf.Dequeue();
					// A telegram longer than the caller's buffer is cut to its size.
					len = Math.Min(txBlock.Length, (int)maxCount);
				}

				Marshal.Copy(txBlock, 0, pDestBuf, len);
			}

			return (uint)len;
		}

		// -------------------------------------------------------------------

		public bool TransmitToCu(byte[] buffer, int maxCount)
		{
			lock (mTxBuf)
			{
				if (mTxBuf.Count < MAX_QUEUED_TELEGRAMS)
				{
					mTxBuf.Enqueue(buffer);
					return true;
				}
			}

			return false;
		}

		// -------------------------------------------------------------------

		public int ReceiveFromCu(ref byte[] buffer)
		{
			int i = 0;
			lock (mRxBuf)
			{
				if (mRxBuf.Count >= MinTelegramSize)
				{
					// A dequeued byte that is not a valid type is simply lost, and the else branch
					// below then skips further bytes until a valid type is at the front.
					if (mLastGeniTypeFromCu == GENITYPE_NOT_FOUND)
					{
						byte value = (byte)mRxBuf.Dequeue();
						if (IsValidGeniTelegramType(value))
						{
							mLastGeniTypeFromCu = value;
						}
					}
					if (mLastGeniTypeFromCu != GENITYPE_NOT_FOUND)
					{
						// The byte after the type holds the length; for example, 2 gives
						// telegramLen 6, and since the type is already dequeued, 5 queued bytes
						// are enough at the next line.
						int telegramLen = (byte)mRxBuf.Peek() + 4;
						if (mRxBuf.Count >= telegramLen - 1)
						{
							buffer[0] = mLastGeniTypeFromCu;
							mLastGeniTypeFromCu = GENITYPE_NOT_FOUND;

							i = 1;
							while (mRxBuf.Count > 0 && i < telegramLen)
							{
								byte value = (byte)mRxBuf.Dequeue();
								buffer[i++] = value;
							}
						}
					}
					else
					{
						while (mRxBuf.Count > 0)
						{
							byte value = (byte)mRxBuf.Peek();
							if (!IsValidGeniTelegramType(value))
							{
								mRxBuf.Dequeue();
							}
							else
							{
								// don't deq the telegram type yet, so high level can parse it
								break;
							}
						}
					}
				}
			}

			// Returns 0 until a whole telegram is available; buffer must hold telegramLen bytes,
			// up to 259.
			return i;
		}

		/// <summary>
		/// Accepts only 36, 38 and 39 as telegram types.
		/// </summary>
		private bool IsValidGeniTelegramType(byte type)
		{
			switch(type)
			{
				case 36:
				case 38:
				case 39:
					return true;
			}

			return false;
		}
		
	}
}

using System;

namespace display_viewer.com
{
	/// <summary>
	/// Provides a raw protocol for viewing and storing raw data received from the CU.
	/// </summary>
	public class RawProtocol: IProtocol
	{
		private GeniDllStub mDll;
		private byte[] mDataFromCu;

		public RawProtocol()
		{
			mDll = GeniDllStub.GetInstance();
			// The receive buffer is sized once to the largest telegram the DLL reports.
			mDataFromCu = new byte[mDll.MaxTelegramSize];
		}

		public void HandleDataFromSocket(byte[] data, int noOfBytes)
		{
			// Test also if there are more commands in the package to transmit.
			// Bug found when testing Ethernet.
			if (noOfBytes > 1)
			{
				// GSM/PSTN use blocks, Ethernet uses fixed telegram size.
				// This split section so long telegrams can be split into smaller and transmitted.
				if (data[0] == (byte)'\'' && noOfBytes > (data[1] + 4))
				{
					// Part of the received data is for another command, split into real size telegram.
					int NextCommandIndex = 0;
					int CmdSize = data[1] + 4;
					int TotalCmdSize = noOfBytes;
					// A trailing partial telegram, shorter than its declared size, is dropped.
					while (TotalCmdSize > 0 && CmdSize <= TotalCmdSize)
					{
						byte[] Cmd = new byte[CmdSize];
						Array.Copy(data, NextCommandIndex, Cmd, 0, CmdSize);
						mDll.TransmitToCu(Cmd, CmdSize);
						TotalCmdSize -= CmdSize;
						if (TotalCmdSize > 0)
						{
							NextCommandIndex += CmdSize;
							CmdSize = data[NextCommandIndex+1] + 4;
							// A zero length byte marks padding, so the rest of the packet is
							// ignored.
							if (CmdSize == 4)
							{
								return;
							}
						}
					}
				}
				else
				{
					mDll.TransmitToCu(data, noOfBytes);
				}
			}
		}

		public void HandleDataFromCu(Connection con)
		{
			// Only receives data from dll when there is data to received.
			int dataLength = mDll.ReceiveFromCu(ref mDataFromCu);
			if (dataLength > 0)
			{
				// The received bytes are copied out because the shared buffer is reused on the
				// next receive.
				byte[] dataArray = new byte[dataLength];
				Array.Copy(mDataFromCu, 0, dataArray, 0, dataLength);
				con.BufferData(dataArray);
			}
		}
	}
}

/*
 * Bridges framed telegrams from a socket to the controller through GeniDllStub, and frames the
 * controller's reply for a Connection. HandleDataFromSocket unescapes and checks a frame, stores
 * its transaction id, data type and error code in fields, and forwards the payload only when the
 * CRC matches. HandleDataFromCu must run afterwards: it reads those fields to fetch a controller
 * telegram, answer an echo with an empty payload, or send nothing. SendResponse builds, checksums
 * and escapes the reply.
 */
using System;

namespace display_viewer.com
{
    public class Gp2pProtocol : IProtocol
    {
        private readonly byte ERR_OK = 0;
        /// <summary>
        /// 11 is two start bytes (ESC, SOH), two length bytes, five header bytes and two CRC bytes,
        /// so a frame with an empty payload is exactly this size.
        /// </summary>
        private readonly int GP2P_HEADER_TRAILER_SIZE = 11;
        private readonly byte ESC_CHAR = 0x1b;
        private readonly byte START_OF_HEADING = 0x1;
        /// <summary>
        /// Reserved flag bit: an incoming frame with it set is rejected, while every reply sets it.
        /// </summary>
        private readonly byte FLAGS_RES = 0x1;
        private readonly byte ERR_FLAGS_NOT_SUPPORTED = 0x1;
        private readonly byte ERR_DTYPE_NOT_SUPPORTED = 0x2;
        private readonly byte DTYPE_GENIBUS = 0;
        private readonly byte DTYPE_ECHO = 0xff;

        GeniDllStub mDll;
        byte[] mDataFromCu;
        UInt16 mCurrentTransactionId = 0;
        byte mCurrentError = 0;
        byte mCurrentDataType = 0;

        public Gp2pProtocol()
        {
            mDll = GeniDllStub.GetInstance();
            // Reused receive buffer: ReceiveFromCu fills it and SendResponse copies its first
            // bytes into the reply.
            mDataFromCu = new byte[mDll.MaxTelegramSize];
        }

        public void HandleDataFromSocket(byte[] data, int noOfBytes)
        {
            if (data.Length < GP2P_HEADER_TRAILER_SIZE || noOfBytes < GP2P_HEADER_TRAILER_SIZE || noOfBytes > data.Length
                || data[0] != ESC_CHAR || data[1] != START_OF_HEADING)
                return;
            byte[] geniBytes = new byte[noOfBytes];
            int strippedIndex = 0;
            // Unescape from index 2: an ESC means the next byte is taken literally, so ESC ESC
            // yields one 0x1b, and a trailing lone ESC is dropped.
            for (int nonStrippedIndex = 2; nonStrippedIndex < noOfBytes; nonStrippedIndex++)
            {
                if (data[nonStrippedIndex] == ESC_CHAR)
                {
                    if (nonStrippedIndex + 1 >= noOfBytes)
                        break;
                    geniBytes[strippedIndex] = data[++nonStrippedIndex];
                }
                else
                    geniBytes[strippedIndex] = data[nonStrippedIndex];
                strippedIndex++;
            }
            // Bytes 0-1 hold a big-endian length that counts flags through CRC, so the stripped
            // frame needs frameLength + 2 bytes; e.g. 3 payload bytes give frameLength 10 and need
            // 12 stripped bytes.
            int frameLength = (geniBytes[0] << 8) + geniBytes[1];
            if (strippedIndex < 7 || frameLength < 7 || frameLength + 2 > strippedIndex)
                return;
            // Stored before the checks below, so a frame with the reserved flag still leaves its
            // data type for HandleDataFromCu; the earlier returns keep the previous frame's state.
            mCurrentDataType = geniBytes[6];
            if ((geniBytes[2] & FLAGS_RES) > 0)
            {
                mCurrentError = ERR_FLAGS_NOT_SUPPORTED;
                return;
            }
            if (!(mCurrentDataType == DTYPE_GENIBUS || mCurrentDataType == DTYPE_ECHO))
            {
                mCurrentError = ERR_DTYPE_NOT_SUPPORTED;
                return;
            }
            
            mCurrentError = ERR_OK;
            
            UInt16 dataLength = (UInt16) (frameLength - 7);
            mCurrentTransactionId = (UInt16) ((geniBytes[3] << 8) + geniBytes[4]);
            UInt16 msgCrc = (UInt16)((geniBytes[7 + dataLength] << 8) + geniBytes[8 + dataLength]);
            // The CRC covers flags, id, error, type and payload (dataLength + 5 bytes from index
            // 2), and the frame holds it complemented and big-endian right after the payload.
            UInt16 calcCrc = (UInt16)~GeniCrcUtil.Calc(geniBytes, 2, dataLength + 5);
            if (msgCrc == calcCrc)
            {
                byte[] dataBytes = new byte[dataLength];
                Array.Copy(geniBytes, 7, dataBytes, 0, dataLength);
                mDll.TransmitToCu(dataBytes, dataLength);
            } 
            else
            {
                // Nothing reaches the controller, so nothing is answered, an echo included.
                mCurrentDataType = DTYPE_GENIBUS;
            }
        }

        public void HandleDataFromCu(Connection con)
        {
            if (mCurrentDataType == DTYPE_GENIBUS)
            {
                int geniTelegramLength = mDll.ReceiveFromCu(ref mDataFromCu);
                if (geniTelegramLength > 0)
                {
                    SendResponse(con, geniTelegramLength);
                }
            }
            else if (mCurrentDataType == DTYPE_ECHO)
            {
                // Echo replies carry no payload, only the header with the saved id, error and
                // type.
                SendResponse(con, 0);
            }
        }

        private void SendResponse(Connection con, int geniTgmLength)
        {

            byte[] dataToCommonAnPlc = new byte[GP2P_HEADER_TRAILER_SIZE + geniTgmLength];

            dataToCommonAnPlc[0] = ESC_CHAR;
            dataToCommonAnPlc[1] = START_OF_HEADING;
            // Length field is payload + 7, the count the receiver checks; e.g. a 4-byte payload
            // gives 11, a 15-byte frame with the CRC at indexes 13-14.
            dataToCommonAnPlc[2] = (byte)((geniTgmLength + 7) >> 8);
            dataToCommonAnPlc[3] = (byte)((geniTgmLength + 7) & 255);
            dataToCommonAnPlc[4] = FLAGS_RES;
            dataToCommonAnPlc[5] = (byte)((mCurrentTransactionId & 0xff00) >> 8);
            dataToCommonAnPlc[6] = (byte)(mCurrentTransactionId & 0x00ff);
            dataToCommonAnPlc[7] = mCurrentError;
            dataToCommonAnPlc[8] = mCurrentDataType;
            Array.Copy(mDataFromCu, 0, dataToCommonAnPlc, 9, geniTgmLength);

            UInt16 crc = (UInt16)~GeniCrcUtil.Calc(dataToCommonAnPlc, 4, geniTgmLength + 5);
            dataToCommonAnPlc[geniTgmLength + 9] = (byte)((crc & 0xff00) >> 8);
            dataToCommonAnPlc[geniTgmLength + 10] = (byte)(crc & 0x00ff);

            // Counting starts at index 2: index 0 is the frame's own leading ESC and index 1 is
            // SOH, which never needs escaping.
            int escCounter = 0;
            for (int i = 2; i < dataToCommonAnPlc.Length; i++)
                if (dataToCommonAnPlc[i] == ESC_CHAR)
                    escCounter++;
            
            if (escCounter > 0)
            {
                byte[] telegramWithEsc = new byte[dataToCommonAnPlc.Length + escCounter];
                int noEscIndex = 0;
                int indexWithEsc = 0;
                while (noEscIndex < dataToCommonAnPlc.Length)
                {
                    // Every ESC after the leading one is doubled, mirroring the unescape in
                    // HandleDataFromSocket.
                    if (noEscIndex > 0 && dataToCommonAnPlc[noEscIndex] == ESC_CHAR)
                    {
                        telegramWithEsc[indexWithEsc] = ESC_CHAR;
                        indexWithEsc++;
                    }
                    telegramWithEsc[indexWithEsc] = dataToCommonAnPlc[noEscIndex];
                    noEscIndex++;
                    indexWithEsc++;
                }
                con.BufferData(telegramWithEsc);
            }
            else
            {
                con.BufferData(dataToCommonAnPlc);
            }
        }
    }
}

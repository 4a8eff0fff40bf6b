/*
 * Send either encodes a protocol id with a stream or CData for a session, or sends raw bytes or a
 * stream. _OnRecv takes received data as a start index and length within a buffer, with a flag for
 * decryption.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// Frames messages for one link and reassembles what it receives.
    /// </summary>
    public interface IProtocolFormatProcessor
    {
        bool Send(UInt64 qwSessionID, CProtocolProcessor pProtocolProcessor, UInt32 dwProtocolID, IOctetsStream roOctetsStream, UInt32 dwPtcSeq);
        bool Send(UInt64 qwSessionID, CProtocolProcessor pProtocolProcessor, UInt32 dwProtocolID, CData roProtocolData, UInt32 dwPtcSeq);
        bool Send(CProtocolProcessor pProtocolProcessor, byte[] strStream);
        bool Send(CProtocolProcessor pProtocolProcessor, IOctetsStream roSendStream);
        void _OnRecv(CProtocolProcessor pProtocolProcessor, byte[] pData, int nInputBeginIndex, int nInputLen, bool bNeedDecrypt);
    }
}

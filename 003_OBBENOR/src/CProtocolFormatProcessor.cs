/*
 * Frames outgoing messages and joins incoming bytes back into messages for the peer link owned by
 * a CProtocolProcessor. The two header-building Send overloads write a protocol ID carrying flag
 * bits, a length slot, an optional session ID and sequence number and the body. They then patch
 * the length and pass the stream to the stream-level Send, which checks the size, may compress the
 * body, may encrypt the frame and hands it to the net server processor. _OnRecv does the reverse
 * and keeps partial-frame state on the CProtocolProcessor between calls, so frames split across
 * reads are joined. A separate stream mode frames data with only a length prefix and delivers raw
 * byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OBBENOR
{
    internal class CProtocolFormatProcessor : IProtocolFormatProcessor
    {
        /// <summary>
        /// One buffer, created on first use from the caller's net server processor and cleared at
        /// the start of every framing Send, so each frame must be finished and sent before the next
        /// one is built on this instance.
        /// </summary>
        private IOctetsStream m_oSendStream = null;
        /// <summary>
        /// Builds a full packet frame around an already marshalled body and sends it through the
        /// stream-level Send below, returning its result.
        /// </summary>
        public bool Send(UInt64 qwSessionID, CProtocolProcessor pProtocolProcessor, UInt32 dwProtocolID, IOctetsStream roOctetsStream, UInt32 dwPtcSeq)
        {
            if (null == m_oSendStream)
            {
                m_oSendStream = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
            }
            m_oSendStream.Clear();

            UInt32 ptcID = dwProtocolID;
            // A nonzero session ID sets bit 31 and a nonzero sequence sets bit 29; _OnRecv reads
            // these bits to learn which optional fields follow and then strips them, so protocol
            // IDs that use those bits themselves would not survive the trip.
            if (0 != qwSessionID)
            {
                ptcID |= 0x80000000;
            }
            if (0 != dwPtcSeq)
            {
                ptcID |= 0x20000000;
            }

            m_oSendStream.Marshal(ptcID);
            // The length field's position is remembered so it can be patched once the real body
            // size is known.
            UInt32 lenOffset = m_oSendStream.Size();

            UInt32 len = 0;
            m_oSendStream.Marshal(len);

            // Size after the ID and length slot; everything written from here on counts toward the
            // length field.
            UInt32 tempSize = m_oSendStream.Size();
            if (0 != qwSessionID)
            {
                m_oSendStream.Marshal(qwSessionID);
            }
            if (0 != dwPtcSeq)
            {
                m_oSendStream.Marshal(dwPtcSeq);
            }
            // The caller's stream is copied in from its Data() for Size() bytes, so it is not
            // changed or consumed.
            m_oSendStream.PushBack(roOctetsStream.Data(), roOctetsStream.Size());

            // The length covers the optional fields plus the body but not the header, e.g. with no
            // session ID or sequence and a 10-byte body it is 10.
            len = m_oSendStream.Size() - tempSize;
            m_oSendStream.Set(lenOffset, len);

            return Send(pProtocolProcessor, m_oSendStream);
        }
        /// <summary>
        /// Same framing as the overload above, except the body is written by marshalling a CData
        /// object instead of copying raw bytes.
        /// </summary>
        public bool Send(UInt64 qwSessionID, CProtocolProcessor pProtocolProcessor, UInt32 dwProtocolID, CData roProtocolData, UInt32 dwPtcSeq)
        {
            if (null == m_oSendStream)
            {
                m_oSendStream = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
            }
            m_oSendStream.Clear();

            UInt32 ptcID = dwProtocolID;
            if (0 != qwSessionID)
            {
                ptcID |= 0x80000000;
            }
            if (0 != dwPtcSeq)
            {
                ptcID |= 0x20000000;
            }

            m_oSendStream.Marshal(ptcID);
            UInt32 lenOffset = m_oSendStream.Size();

            UInt32 len = 0;
            m_oSendStream.Marshal(len);

            UInt32 tempSize = m_oSendStream.Size();
            if (0 != qwSessionID)
            {
                m_oSendStream.Marshal(qwSessionID);
            }
            if (0 != dwPtcSeq)
            {
                m_oSendStream.Marshal(dwPtcSeq);
            }
            // The length patched below includes whatever bytes this marshal call writes.
            m_oSendStream.Marshal(roProtocolData);

            len = m_oSendStream.Size() - tempSize;
            m_oSendStream.Set(lenOffset, len);

            return Send(pProtocolProcessor, m_oSendStream);
        }
        /// <summary>
        /// Stream-mode framing: only a UInt32 length prefix and the raw bytes, matching the stream
        /// branch of _OnRecv.
        /// </summary>
        public bool Send(CProtocolProcessor pProtocolProcessor, byte[] strStream)
        {
            if (null == m_oSendStream)
            {
                m_oSendStream = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
            }
            m_oSendStream.Clear();
            m_oSendStream.Marshal((UInt32)strStream.Length);
            m_oSendStream.PushBack(strStream);

            // Sent directly, so this path skips the header check, the length limit, compression
            // and encryption.
            return pProtocolProcessor.m_pNetServerProcessor.Send(pProtocolProcessor.m_pPeerLink.GetTcpLinkID(), m_oSendStream.Data(), (int)m_oSendStream.Size());
        }

        /// <summary>
        /// Expects an 8-byte header (ID, then length at offset 4) followed by the body, and changes
        /// the stream in place before sending it.
        /// </summary>
        public bool Send(CProtocolProcessor pProtocolProcessor, IOctetsStream roSendStream)
        {
            if (roSendStream.Size() < 8)
            {
                return false;
            }

            // The body limit is checked before compression, and again after it.
            if (roSendStream.Size() - 8 > ConfigDefine.MAX_PROTOCOL_LEN)
            {
                return false;
            }

            if (pProtocolProcessor.m_bCompress)
            {
                UInt32 uSize = roSendStream.Size() - 8;
                // The processor's scratch buffer is reused and only reallocated when it is too
                // small for this body.
                if (null == pProtocolProcessor.m_pSendBuf || pProtocolProcessor.m_pSendBuf.Length < uSize)
                {
                    pProtocolProcessor.m_pSendBuf = new byte[uSize];
                }
                Array.Copy(roSendStream.Data(), 8, pProtocolProcessor.m_pSendBuf, 0, (int)uSize);
                // Leaves room for the compressor output, e.g. a 1000-byte body resizes the stream
                // to 2500 bytes while the compressed data is written from offset 8.
                UInt32 tempLen = uSize * 2 + 500;
                roSendStream.Resize(tempLen);
                int nCompressIndex = pProtocolProcessor.m_pCompressor.Compress(pProtocolProcessor.m_pSendBuf, 0, (int)uSize,
                                        roSendStream.Data(), 8);
                // The stream is trimmed to the header plus the compressed size returned by the
                // compressor, and the length field is rewritten, e.g. 300 compressed bytes give
                // size 308 and length 300.
                roSendStream.Resize((UInt32)(nCompressIndex + 8));
                roSendStream.Set(4, nCompressIndex);
            }
            if (pProtocolProcessor.m_bSecurity)
            {
                // Encryption runs in place over the whole frame, header included, after
                // compression; this is why the receive side decrypts before it parses any header.
                pProtocolProcessor.m_pEncryptor.Update(roSendStream.Data(), roSendStream.Size());
            }

            // Compressed output can exceed the limit even when the raw body did not.
            if (roSendStream.Size() - 8 > ConfigDefine.MAX_PROTOCOL_LEN)
            {
                return false;
            }


            return pProtocolProcessor.m_pNetServerProcessor.Send(pProtocolProcessor.m_pPeerLink.GetTcpLinkID(), roSendStream.Data(), (int)(roSendStream.Size()));
        }

        /// <summary>
        /// Consumes nInputLen bytes of pData starting at nInputBeginIndex, may handle several
        /// frames in one call, and keeps partial data in m_oRecvStream until a later call completes
        /// it.
        /// </summary>
        public void _OnRecv(CProtocolProcessor pProtocolProcessor, byte[] pData, int nInputBeginIndex, int nInputLen, bool bNeedDecrypt)
        {
            int nInputBeginIndexEx = nInputBeginIndex;
            int nInputLenEx = nInputLen;

            // Stream mode reads a length prefix and delivers each body as a byte array; no
            // decryption or decompression is done here.
            if (pProtocolProcessor.StreamLink) //流模式
            {
                int nBreak = nInputLenEx;

                if (pProtocolProcessor.m_bhasReadHead == false)
                {
                    // While a header is still awaited the buffer must not have been read from;
                    // otherwise the link is closed.
                    if (pProtocolProcessor.m_oRecvStream.GetCurReadPos() != 0)
                    {
                        pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                        return;
                    }

                    if (pProtocolProcessor.m_oRecvStream.Size() < 4)
                    {
                        // Takes only as many bytes as the prefix still needs, e.g. 1 byte buffered
                        // and 10 arriving takes 3, leaving nBreak = 7 body bytes.
                        int nNeedLen = ((nInputLenEx + pProtocolProcessor.m_oRecvStream.Size()) < 4) ? (int)nInputLenEx : (int)(4 - pProtocolProcessor.m_oRecvStream.Size());
                        pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)nInputBeginIndexEx, (UInt32)nNeedLen);
                        nBreak = nInputLenEx - nNeedLen;
                    }

                    if (pProtocolProcessor.m_oRecvStream.Size() >= 4)
                    {
                        pProtocolProcessor.m_oRecvStream.UnMarshal(ref pProtocolProcessor.m_dwNextProtocolLen);
                        pProtocolProcessor.m_bhasReadHead = true;
                    }
                    else
                    {
                        return;
                    }
                }

                if (pProtocolProcessor.m_dwNextProtocolLen > ConfigDefine.MAX_PROTOCOL_LEN)
                {
                    pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                    return;
                }

                // With a nonzero length and no input left after the prefix, wait for the next
                // call.
                if (pProtocolProcessor.m_dwNextProtocolLen > 0 && nBreak == 0)
                {
                    return;
                }

                // If the buffered unread bytes plus the rest of this input still fall short of the
                // length, all of the rest is buffered and the method waits.
                if (pProtocolProcessor.m_dwNextProtocolLen > (UInt32)(nBreak + pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()))
                {
                    pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nInputBeginIndexEx + nInputLenEx - nBreak), (UInt32)nBreak);
                    return;
                }


                int nPos = nInputLenEx - nBreak;

                // Appends only the missing body bytes, so any bytes after this frame stay in pData
                // for the next pass.
                int nNeedLen1 = (int)(pProtocolProcessor.m_dwNextProtocolLen - (pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()));
                pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nInputBeginIndexEx + nPos), (UInt32)nNeedLen1);

                pProtocolProcessor.m_bhasReadHead = false;
                // The unread part of the buffer is exactly one body, copied out into a fresh array
                // handed to OnRecvStream.
                byte[] pStream = new byte[pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()];
                pProtocolProcessor.m_oRecvStream.PopFront(pStream, pStream.Length);

                pProtocolProcessor.GetNetServerProcessor().NetworkCallBack.OnRecvStream(pProtocolProcessor.PeerLink.GetTcpLinkID(), pStream);

                pProtocolProcessor.m_oRecvStream.Clear();

                if (nInputLenEx - nPos - nNeedLen1 > 0) //还有没解完的数据
                {
                    // Leftover bytes belong to the next frame and are handled by a recursive call
                    // over the remaining range.
                    _OnRecv(pProtocolProcessor, pData, nInputBeginIndexEx + nPos + nNeedLen1, nInputLenEx - nPos - nNeedLen1, false);
                }
            }
            else
            {
                // The whole incoming chunk is decrypted in place once, before any framing, because
                // Send encrypts header and body together.
                if (bNeedDecrypt && pProtocolProcessor.m_bSecurity)
                {
                    pProtocolProcessor.m_pDecryptor.Update(pData, (UInt32)nInputBeginIndex, (UInt32)nInputLen);
                }

                // Each pass handles at most one frame and moves the input window past the bytes it
                // consumed.
                while (nInputLenEx > 0)
                {
                    int nBreak = nInputLenEx;

                    if (pProtocolProcessor.m_bhasReadHead == false)
                    {
                        if (pProtocolProcessor.m_oRecvStream.GetCurReadPos() != 0)
                        {
                            pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                            return;
                        }

                        if (pProtocolProcessor.m_oRecvStream.Size() < 8)
                        {
                            // Same partial-header logic as stream mode, but the header here is 8
                            // bytes: protocol ID then length.
                            int nNeedLen = ((nInputLenEx + pProtocolProcessor.m_oRecvStream.Size()) < 8) ? (int)nInputLenEx : (int)(8 - pProtocolProcessor.m_oRecvStream.Size());
                            pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)nInputBeginIndexEx, (UInt32)nNeedLen);
                            nBreak = nInputLenEx - nNeedLen;
                        }

                        if (pProtocolProcessor.m_oRecvStream.Size() >= 8)
                        {
                            pProtocolProcessor.m_oRecvStream.UnMarshal(ref pProtocolProcessor.m_dwNextProtocolID);
                            pProtocolProcessor.m_oRecvStream.UnMarshal(ref pProtocolProcessor.m_dwNextProtocolLen);

                            // Bits 31 and 29 record whether a session ID and a sequence number
                            // precede the body; both are cleared so only the ID remains.
                            if ((pProtocolProcessor.m_dwNextProtocolID & 0x80000000) != 0)
                            {
                                pProtocolProcessor.m_bHasNetSessionID = true;
                            }
                            else
                            {
                                pProtocolProcessor.m_bHasNetSessionID = false;
                            }
                            pProtocolProcessor.m_dwNextProtocolID &= 0x7fffffff;

                            if ((pProtocolProcessor.m_dwNextProtocolID & 0x20000000) != 0)
                            {
                                pProtocolProcessor.m_bHasPtcSeq = true;
                            }
                            else
                            {
                                pProtocolProcessor.m_bHasPtcSeq = false;
                            }
                            pProtocolProcessor.m_dwNextProtocolID &= 0xdfffffff;

                            pProtocolProcessor.m_bhasReadHead = true;
                        }
                        else
                        {
                            return;
                        }
                    }

                    if (pProtocolProcessor.m_dwNextProtocolLen > ConfigDefine.MAX_PROTOCOL_LEN)
                    {
                        pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                        return;
                    }

                    if (pProtocolProcessor.m_dwNextProtocolLen > 0 && nBreak == 0)
                    {
                        return;
                    }

                    // The length counts the optional fields and the body; on a compressed link it
                    // is the compressed size written by Send.
                    if (pProtocolProcessor.m_dwNextProtocolLen > (UInt32)(nBreak + pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()))
                    {
                        pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nInputBeginIndexEx + nInputLenEx - nBreak), (UInt32)nBreak);
                        return;
                    }

                    int nPos = nInputLenEx - nBreak;

                    int nNeedLen1 = (int)(pProtocolProcessor.m_dwNextProtocolLen - (pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()));
                    pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nInputBeginIndexEx + nPos), (UInt32)nNeedLen1);

                    pProtocolProcessor.m_bhasReadHead = false;
                    IOctetsStream oRecvStream = null;

                    if (pProtocolProcessor.m_bCompress)
                    {
                        // The decompression buffer is static on CProtocolProcessor, so every
                        // processor shares it and its contents last only until the next compressed
                        // frame.
                        if (CProtocolProcessor.m_oRecvStream2 == null)
                        {
                            CProtocolProcessor.m_oRecvStream2 = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
                        }
                        CProtocolProcessor.m_oRecvStream2.Clear();
                        // The first guess is four times the buffered size, e.g. 100 buffered bytes
                        // give 400 bytes of room.
                        CProtocolProcessor.m_oRecvStream2.Resize(4 * pProtocolProcessor.m_oRecvStream.Size());

                        int nDeCompressIndex = 0;
                        while (true)
                        {
                            nDeCompressIndex = pProtocolProcessor.m_pCompressor.UnCompress(pProtocolProcessor.m_oRecvStream.Data(), (int)pProtocolProcessor.m_oRecvStream.GetCurReadPos(),
                                (int)(pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()), CProtocolProcessor.m_oRecvStream2.Data());

                            // A negative result means the output did not fit, so the buffer is
                            // doubled, capped at MAX_PROTOCOL_LEN, and decompression is retried;
                            // once the buffer already holds that limit the link is closed.
                            if (nDeCompressIndex >= 0)
                            {
                                break;
                            }

                            if (CProtocolProcessor.m_oRecvStream2.Size() >= ConfigDefine.MAX_PROTOCOL_LEN)
                            {
                                pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                                return;
                            }

                            UInt32 tempLen = 2 * CProtocolProcessor.m_oRecvStream2.Size();
                            if (tempLen > ConfigDefine.MAX_PROTOCOL_LEN)
                            {
                                tempLen = ConfigDefine.MAX_PROTOCOL_LEN;
                            }
                            CProtocolProcessor.m_oRecvStream2.Resize(tempLen);
                        }

                        // Trims the buffer to the decompressed size so later reads end at the real
                        // data.
                        CProtocolProcessor.m_oRecvStream2.Resize((UInt32)nDeCompressIndex);

                        oRecvStream = CProtocolProcessor.m_oRecvStream2;
                    }
                    else
                    {
                        oRecvStream = pProtocolProcessor.m_oRecvStream;
                    }

                    //读协议头的一些标志字段
                    #region 读协议头的一些标志字段

                    UInt64 ptcSessionID = 0;
                    // These optional fields are read from the decompressed stream when compression
                    // is on; a short or malformed frame throws here and closes the link.
                    if (pProtocolProcessor.m_bHasNetSessionID)
                    {
                        try
                        {
                            oRecvStream.UnMarshal(ref ptcSessionID);
                        }
                        catch (System.Exception)
                        {
                            pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                            return;
                        }
                    }

                    UInt32 ptcSeq = 0;
                    if (pProtocolProcessor.m_bHasPtcSeq)
                    {
                        try
                        {
                            oRecvStream.UnMarshal(ref ptcSeq);
                        }
                        catch (System.Exception)
                        {
                            pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                            return;
                        }
                    }

                    #endregion
                    UInt32 dwProtocolID = pProtocolProcessor.m_dwNextProtocolID;
                    // Bit 30 is also cleared before lookup, so IDs differing only in bits 31, 30
                    // or 29 map to the same template.
                    dwProtocolID &= 0xbfffffff;
                    CProtocol pProtocolTemplate = pProtocolProcessor.m_pNetServerProcessor.GetProtocolInfoMgr().GetProtocolTemplate(dwProtocolID);
                    CRpc pRpcTemplate = pProtocolProcessor.m_pNetServerProcessor.GetProtocolInfoMgr().GetRpcTemplate(dwProtocolID);

                    pProtocolProcessor.m_pNetServerProcessor.NetworkCallBack.OnRecvPtc();
                    bool bDenyRecv = false;
                    bool bResult = pProtocolProcessor.m_pNetServerProcessor.NetworkCallBack.CanRecvPtc(pProtocolProcessor.m_pPeerLink.GetTcpLinkID(), ptcSeq, out bDenyRecv);
                    // The callback decides by link and sequence number: refusing without a deny
                    // flag closes the link, while a deny flag drops this frame silently and
                    // continues with the next.
                    if (!bResult && !bDenyRecv)
                    {
                        pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                        return;
                    }


                    if (!bDenyRecv)
                    {
                        bool bRet = false;
                        if (pProtocolTemplate == null && pRpcTemplate != null)
                        {
                            // Templates that cannot be cached are cloned, so each frame gets its
                            // own instance; cacheable ones are reused as they are.
                            if (!pRpcTemplate.IsCanCache())
                            {
                                pRpcTemplate = pRpcTemplate.Create();
                            }

                            bRet = pProtocolProcessor._ProcessRpc(oRecvStream, pRpcTemplate);
                        }
                        else if (pProtocolTemplate != null && pRpcTemplate == null)
                        {
                            if (!pProtocolTemplate.IsCanCache())
                            {
                                pProtocolTemplate = (CProtocol)pProtocolTemplate.CreateData();
                            }

                            bRet = pProtocolProcessor._ProcessProtocol(oRecvStream, pProtocolTemplate);
                        }
                        else //本地没有注册该协议
                        {
                            // Runs when neither template or both are registered; the Lua function
                            // IsRpc decides the route, and a missing or empty result counts as not
                            // an RPC.
                            object[] retObj = pProtocolProcessor.m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsRpc", dwProtocolID);
                            bool bIsRpc = false;
                            if (retObj != null && retObj.Length >= 1)
                            {
                                bIsRpc = (bool)retObj[0];
                            }
                            if (bIsRpc)
                            {
                                bRet = pProtocolProcessor._ProcessLuaRpc(dwProtocolID, oRecvStream, null);
                            }
                            else
                            {
                                bRet = pProtocolProcessor._ProcessLuaProtocol(dwProtocolID, oRecvStream, null, out retObj);
                                if (bRet)
                                {
                                    List<ProtocolHandlerDelegate> dels = pProtocolProcessor.m_pNetServerProcessor.ProtocolCfgMgr.GetProtocolHandlerDelegate(dwProtocolID);
                                    if (dels != null)
                                    {
                                        for (int i = 0; i < dels.Count; i++)
                                        {
                                            // Each registered delegate receives the second Lua
                                            // return value, and is skipped when Lua returned fewer
                                            // than two values.
                                            if (retObj != null && retObj.Length > 1)
                                            {
                                                dels[i](dwProtocolID, retObj[1], null);
                                            }
                                        }

                                    }
                                }
                            }
                        }
                        // A failed handler is logged with the template name when one was found,
                        // then the method returns, so this frame's buffer is not cleared and any
                        // bytes after it in this chunk are not processed.
                        if (bRet == false)
                        {
                            string ptcName = "";
                            if (pProtocolTemplate != null)
                            {
                                ptcName = pProtocolTemplate.GetName();
                            }
                            else if (pRpcTemplate != null)
                            {
                                ptcName = pRpcTemplate.GetName();
                            }

                            CLogProcessor.Instance().LOG_CRI("Process Error ProtocolID:{0}, {1}", dwProtocolID, ptcName);

                            return;
                        }
                    }
                    // Clearing resets the read position to zero, which the header check at the top
                    // of the next pass requires.
                    pProtocolProcessor.m_oRecvStream.Clear();

                    // Advances past the header bytes taken from this chunk (nPos) and the body
                    // bytes just appended (nNeedLen1).
                    nInputBeginIndexEx = nInputBeginIndexEx + nPos + nNeedLen1;
                    nInputLenEx = nInputLenEx - nPos - nNeedLen1;
                }
            }
        }
    }
}

/*
 * Defines the wire pieces of an RPC message. CRpcTag packs a handle and a caller flag into one
 * 32-bit value. CRpcData writes that tag followed by a C# data object, a pre-serialised byte
 * stream, or both. Because of the caller bit, requests and replies can share one protocol ID: the
 * receiver reads the tag first and branches on it.
 */
using System;

namespace OBBENOR
{
    //Internal
    class CRpcTag : CData
    {
        public CRpcTag(bool bIsCaller = false, UInt32 dwRpcHandle = 0)
        {
            m_bIsCaller = bIsCaller;
            m_dwRpcHandle = dwRpcHandle;
        }

        public override void Clear() {
        	m_bIsCaller = false;
            m_dwRpcHandle = 0;
        }

        public override CData CreateData()
        {
            return new CRpcTag();
        }

        public override CData Clone()
        {
            CRpcTag pRpcTag = new CRpcTag();
            pRpcTag.m_bIsCaller = this.m_bIsCaller;
            pRpcTag.m_dwRpcHandle = this.m_dwRpcHandle;
            return pRpcTag;
        }



        public bool GetIsCaller()
        {
            return m_bIsCaller;
        }

        public UInt32 GetRpcHandle()
        {
            return m_dwRpcHandle;
        }


        /// <summary>
        /// The caller flag is the top bit. Handle 5 sent as a call goes out as 0x80000005, and as a
        /// reply it goes out as 5. Handles must stay below 0x80000000 to come back unchanged.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
            if (m_bIsCaller)
            {
                os.Marshal(m_dwRpcHandle | 0x80000000);
            }
            else
            {
                os.Marshal(m_dwRpcHandle);
            }
            return os;
        }


        /// <summary>
        /// Reading 0x80000005 sets m_bIsCaller and leaves handle 5 once the mask strips the flag.
        /// Reading 5 leaves m_bIsCaller as it was.
        /// </summary>
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            os.UnMarshal(ref m_dwRpcHandle);
	        if( 0 != (m_dwRpcHandle & 0x80000000) )
	        {
		        m_bIsCaller = true;
	        }
            m_dwRpcHandle &= 0x7FFFFFFF;
            return os;
        }


        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            return sb;
        }

        public bool m_bIsCaller;
        public UInt32 m_dwRpcHandle;
    }

    //Internal
    class CRpcData : CData
    {
        public CRpcTag m_oRpcTag;
        public CData m_pData;
        private IOctetsStream m_oOctetsStream;

        public CRpcData()
        {
            m_oRpcTag = new CRpcTag();
            m_pData = null;
            m_oOctetsStream = null;
        }

        public override void Clear()
        {
            m_oRpcTag.Clear();
            m_pData = null;
            m_oOctetsStream = null;
        }

        /// <summary>
        /// Overwrites all four fields. The callers in CProtocolProcessor pass either a data object
        /// or a stream, with the other left null.
        /// </summary>
        public void Init(bool bIsCaller, UInt32 dwRpcHandle,CData pData, IOctetsStream roOctetsStream)
        {
            m_oRpcTag.m_bIsCaller = bIsCaller;
            m_oRpcTag.m_dwRpcHandle = dwRpcHandle;
            m_pData = pData;
            m_oOctetsStream = roOctetsStream;
        }

        public override CData CreateData()
        {
            CRpcData pProtocol = new CRpcData();
            pProtocol.Init(false, 0, null, null);
            return pProtocol;
        }


        /// <summary>
        /// Deep copy: the tag and the data are cloned, and the stream's bytes are copied into a new
        /// stream obtained from the source stream's Create.
        /// </summary>
        public override CData Clone()
        {
            CRpcData pProtocol = new CRpcData();
            pProtocol.Init(false, 0, null, null);
            if(m_oRpcTag != null)
            {
                pProtocol.m_oRpcTag = (CRpcTag)(m_oRpcTag.Clone());
            }
            if (m_pData != null)
            {
                pProtocol.m_pData = m_pData.Clone();
            }
            if (m_oOctetsStream != null)
            {
                pProtocol.m_oOctetsStream = m_oOctetsStream.Create();
                pProtocol.m_oOctetsStream.PushBack(m_oOctetsStream.Data(), m_oOctetsStream.Size());
            }
            return pProtocol;
        }


        /// <summary>
        /// Writes the tag, then the data if present, then the raw stream bytes. The raw bytes get
        /// no length field of their own, so they simply run to the end of the message.
        /// </summary>
        public override IOctetsStream Marshal(IOctetsStream os)
        {
            os.Marshal(m_oRpcTag);
            if(m_pData != null)
            {
                os.Marshal(m_pData);
            }
            if (m_oOctetsStream != null)
            {
                os.PushBack(m_oOctetsStream.Data(), m_oOctetsStream.Size());
            }
            return os;
        }


        /// <summary>
        /// Reads the tag, and decodes into m_pData only when it was set beforehand. Any appended
        /// raw bytes are left in the stream for the caller to read.
        /// </summary>
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            os.UnMarshal(m_oRpcTag);
            if(m_pData != null)
            {
                os.UnMarshal(m_pData);
            }
            return os;
        }


        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            return sb;
        }
    }
}

/*
 * Receives the server's reply to upgrading a hero's suit. On success it stores the new suit ID on
 * that hero and refreshes the hero's suit notice. The payload is a result code, a hero ID and a
 * 16-bit suit ID, which Marshal and UnMarshal write and read in that order, and Clone reuses that
 * pair to copy an instance. IsCanCache returns true, and Clear puts every field back to its
 * constructor value.
 */
using GameCore;
using OBBENOR;

namespace GameCore
{
    // <summary>
    // 功能：套装升级反馈输出协议
    // </summary>
    public class PtcG2CAck_LevelupSuit : CProtocol
    {
        public PtcG2CAck_LevelupSuit()
            : base(PROTOCOL_TYPE)
        {
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            m_dwHeroID = 0;
            m_wSuitID = 0;
        }

        public const uint PROTOCOL_TYPE = 730u;    //协议号

        public ECliRetCode m_eErrCode;		///结果码

        public uint m_dwHeroID;     //英雄ID

        public ushort m_wSuitID;        //套装ID

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pCore = (CCore)pNetworkCallBack;

            // Only ECRC_SUCCESS applies the change; on any other code the stored suit ID and the
            // notice stay as they were.
            if ((int)m_eErrCode == (int)ECliRetCode.ECRC_SUCCESS)
            {
                // The suit is set for the hero named in the reply, and the notice refresh that
                // follows targets the same hero ID.
                pCore.Account.HeroDevelop.UpdateSuitID(m_dwHeroID, m_wSuitID);
                pCore.NoticeProcessor.UpdateSuitNotice(m_dwHeroID);
            }
        }

        public override string GetName()
        {
            return "PtcG2CAck_LevelupSuit";
        }

        public override ushort GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            m_dwHeroID = 0;
            m_wSuitID = 0;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CAck_LevelupSuit();
        }
        public override CData Clone()
        {
            COctetsStream os = new COctetsStream();

            CData another = CreateData();
            // Writing this instance out and reading it back into a fresh one makes the copy, so a
            // field left out of Marshal or UnMarshal would be missing from the copy.
            os.Marshal(this);
            os.UnMarshal(another);
            return another;
        }
        public override IOctetsStream Marshal(IOctetsStream os)
        {

            COctetsStream stream = os as COctetsStream;

            stream.Marshal(this.m_eErrCode);
            stream.Marshal(this.m_dwHeroID);
            // m_wSuitID is a ushort, so it travels as a 16-bit value and the largest suit ID it
            // can carry is 65535.
            stream.Marshal(this.m_wSuitID);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_eErrCode);
            stream.UnMarshal(ref this.m_dwHeroID);
            stream.UnMarshal(ref this.m_wSuitID);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces debug text such as PtcG2CAck_LevelupSuit{m_eErrCode = ECRC_SUCCESS,
            // m_dwHeroID = 7, m_wSuitID = 3}.
            stream.Marshal("PtcG2CAck_LevelupSuit{");
            stream.Marshal("m_eErrCode = ");
            stream.Marshal(m_eErrCode.ToString());
            stream.Marshal(", m_dwHeroID = ");
            stream.Marshal(m_dwHeroID);
            stream.Marshal(", m_wSuitID = ");
            stream.Marshal(m_wSuitID);
            stream.Marshal("}");
            return sb;
        }
    }
}

/*
 * Receives the server's reply to promoting a hero's friendship buffs. On success it gives the hero
 * the received buff table and refreshes that hero's friendship notice. The table is a sorted map
 * from a uint key to a ushort level that the constructor creates once; UnMarshal fills it in place
 * and Clear empties it. Marshal and UnMarshal carry the result code, the hero ID and the table in
 * that order.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    // <summary>
    // 功能：热场药丸反馈输出协议
    // </summary>
    public class PtcG2CAck_PromoteFriendship : CProtocol
    {
        public PtcG2CAck_PromoteFriendship()
            : base(PROTOCOL_TYPE)
        {
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            m_dwHeroID = 0;
            m_oFriendshipBuff = new SortedDictionary<uint, ushort>();
        }

        public const uint PROTOCOL_TYPE = 1064u;    //协议号

        public ECliRetCode m_eErrCode;		///结果码

        public uint m_dwHeroID;     //英雄ID

        public SortedDictionary<uint, ushort> m_oFriendshipBuff;     //英雄ID与Buff等级

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pCore = (CCore)pNetworkCallBack;

            // On any code other than ECRC_SUCCESS the hero's buffs and the notice are left alone.
            if ((int)m_eErrCode == (int)ECliRetCode.ECRC_SUCCESS)
            {
                // The hero is looked up only after the success check, and a missing hero ends the
                // method with no notice.
                HeroInfo oHeroInfo = pCore.Account.GetSingleHero(m_dwHeroID);
                if (oHeroInfo == null)
                    return;
                // Assigns the received map to the hero as a whole instead of merging it entry by
                // entry.
                oHeroInfo.m_oFriendshipBuff = m_oFriendshipBuff;
                pCore.NoticeProcessor.UpdateFriendshipNotice(m_dwHeroID);
            }
        }

        public override string GetName()
        {
            return "PtcG2CAck_PromoteFriendship";
        }

        public override ushort GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            m_dwHeroID = 0;
            m_oFriendshipBuff.Clear();
        }

        public override CData CreateData()
        {
            return new PtcG2CAck_PromoteFriendship();
        }
        public override CData Clone()
        {
            COctetsStream os = new COctetsStream();

            CData another = CreateData();
            os.Marshal(this);
            os.UnMarshal(another);
            return another;
        }
        public override IOctetsStream Marshal(IOctetsStream os)
        {

            COctetsStream stream = os as COctetsStream;

            stream.Marshal(this.m_eErrCode);
            stream.Marshal(this.m_dwHeroID);
            // The map is written after the two scalar fields, and UnMarshal must read it in the
            // same position.
            stream.Marshal(this.m_oFriendshipBuff);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_eErrCode);
            stream.UnMarshal(ref this.m_dwHeroID);
            // Passed without ref, so entries are read into the map the constructor made, which
            // must not be null.
            stream.UnMarshal(m_oFriendshipBuff);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces debug text such as PtcG2CAck_PromoteFriendship{m_eErrCode = ECRC_SUCCESS,
            // m_dwHeroID = 7, m_oFriendshipBuff = ...}.
            stream.Marshal("PtcG2CAck_PromoteFriendship{");
            stream.Marshal("m_eErrCode = ");
            stream.Marshal(m_eErrCode.ToString());
            stream.Marshal(", m_dwHeroID = ");
            stream.Marshal(m_dwHeroID);
            stream.Marshal(", m_oFriendshipBuff = ");
            stream.Marshal(m_oFriendshipBuff);
            stream.Marshal("}");
            return sb;
        }
    }
}

/*
 * Receives the server's answer to learning yoke skills for one hero and applies it to the local
 * account. The payload is a result code, the hero ID and a sorted map from skill ID to skill
 * level. Only when the code is ECRC_SUCCESS does Process hand the map to HeroDevelop and then
 * refresh that hero's yoke-skill notice. Clone, the two stream methods and MarshalString all walk
 * the same three fields in the same order.
 */
using GameCore;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
    // <summary>
    // 功能：学习合击技能反馈输出协议
    // </summary>
    public class PtcG2CAck_LearnYokeSkill : CProtocol
    {
        public PtcG2CAck_LearnYokeSkill()
            : base(PROTOCOL_TYPE)
        {
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            m_dwHeroID = 0;
            m_oYokeSkill = new SortedDictionary<uint, ushort>();
        }

        public const uint PROTOCOL_TYPE = 716u;    //协议号

        public ECliRetCode m_eErrCode;		///结果码

        public uint m_dwHeroID;     //英雄ID

        public SortedDictionary<uint, ushort> m_oYokeSkill;     //学习的合击技能ID 与合击技能等级

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pCore = (CCore)pNetworkCallBack;

            // Any failure code leaves the hero untouched and raises no notice; both sides are cast
            // to int before the comparison.
            if ((int)m_eErrCode == (int)ECliRetCode.ECRC_SUCCESS)
            {
                // Passes the received map as it stands, keyed by skill ID with the level as value,
                // together with the hero it belongs to.
                pCore.Account.HeroDevelop.UpdateYokeSkill(m_dwHeroID, m_oYokeSkill);
                pCore.NoticeProcessor.UpdateYokeSkillNotice(m_dwHeroID);
            }
        }

        public override string GetName()
        {
            return "PtcG2CAck_LearnYokeSkill";
        }

        public override ushort GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            m_dwHeroID = 0;
            // Empties the existing map instead of replacing it, so the instance keeps the map made
            // in the constructor and UnMarshal can fill it again.
            m_oYokeSkill.Clear();
        }

        public override CData CreateData()
        {
            return new PtcG2CAck_LearnYokeSkill();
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
            // This field order is the wire layout; UnMarshal reads the same three fields in the
            // same order, and the two must change together.
            stream.Marshal(this.m_oYokeSkill);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_eErrCode);
            stream.UnMarshal(ref this.m_dwHeroID);
            // The map is passed without ref, so UnMarshal fills the existing instance, which must
            // be non-null as the constructor ensures.
            stream.UnMarshal(m_oYokeSkill);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces one line of debug text, for example PtcG2CAck_LearnYokeSkill{m_eErrCode =
            // ECRC_SUCCESS, m_dwHeroID = 7, m_oYokeSkill = ...}.
            stream.Marshal("PtcG2CAck_LearnYokeSkill{");
            stream.Marshal("m_eErrCode = ");
            stream.Marshal(m_eErrCode.ToString());
            stream.Marshal(", m_dwHeroID = ");
            stream.Marshal(m_dwHeroID);
            stream.Marshal(", m_oYokeSkill = ");
            stream.Marshal(m_oYokeSkill);
            stream.Marshal("}");
            return sb;
        }
    }
}

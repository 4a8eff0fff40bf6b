/*
 * Receives the result of a one-click enchant and records the new enchant bonus on the local hero.
 * The payload is a result code, a role ID, a kungfu slot and the new bonus value. Process runs
 * only on ECRC_SUCCESS: it looks the hero up through the CSingletonCore account, writes the value
 * into that hero's enchant map under the slot, and then asks the notice processor to refresh that
 * role's enchant notice. The stream methods read and write the four fields in one fixed order.
 */
using GameCore;
using OBBENOR;

namespace GameCore
{
    // 功能：  一键附魔反馈协议
    public class PtcG2CAck_OneClickEnchant : CProtocol
    {
        public PtcG2CAck_OneClickEnchant()
            : base(PROTOCOL_TYPE)
        {
            m_eResult = ECliRetCode.ECRC_SUCCESS;
            m_dwRoleID = 0;
            m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
            m_dwNewEnchantValue = 0;
        }

        public const uint PROTOCOL_TYPE = 647u;    //协议号

        public ECliRetCode m_eResult;		///是否成功

        /// <summary>
        /// Hero ID, used both to find the HeroInfo and to target the enchant notice.
        /// </summary>
        public uint m_dwRoleID;

        // 该武功栏位（对应武功ID）
        public EKungfuPos m_eKungfuPos;		

        // 附魔之后的加成数值
        public uint m_dwNewEnchantValue;	

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pCore = (CCore)pNetworkCallBack;
            // The account and the notice processor are reached through
            // CSingletonCore.Instance().Core; the local pCore is not used after the cast.
            if (ECliRetCode.ECRC_SUCCESS == m_eResult)
            {
                CAccount account = CSingletonCore.Instance().Core.GetAccount();
                HeroInfo heroInfo = account.GetSingleHero(m_dwRoleID);
                // An unknown role ends the method before any write and before the notice is
                // raised.
                if (null == heroInfo)
                    return;

                // Insert-or-overwrite: an existing slot gets the new value and a missing slot is
                // added, so each slot appears once in the map. For example, a slot holding 20 that
                // receives 35 ends up holding 35.
                if (heroInfo.m_oEnchantInfo.ContainsKey(m_eKungfuPos))
                {
                    heroInfo.m_oEnchantInfo[m_eKungfuPos] = m_dwNewEnchantValue;
                }
                else
                {
                    heroInfo.m_oEnchantInfo.Add(m_eKungfuPos, m_dwNewEnchantValue);
                }

                // The notice is refreshed only after the enchant map has been updated.
                CSingletonCore.Instance().Core.NoticeProcessor.UpdateEnchantNotice(m_dwRoleID);
            }
        }

        public override string GetName()
        {
            return "PtcG2CAck_OneClickEnchant";
        }

        public override ushort GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            m_eResult = ECliRetCode.ECRC_SUCCESS;
            m_dwRoleID = 0;
            // KUNGFU_POS_NONE is the reset slot, matching the constructor.
            m_eKungfuPos = EKungfuPos.KUNGFU_POS_NONE;
            m_dwNewEnchantValue = 0;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CAck_OneClickEnchant();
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

            stream.Marshal(this.m_eResult);
            stream.Marshal(this.m_dwRoleID);
            stream.Marshal(this.m_eKungfuPos);
            stream.Marshal(this.m_dwNewEnchantValue);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_eResult);
            stream.UnMarshal(ref this.m_dwRoleID);
            // The slot enum is read between the role ID and the value, mirroring Marshal; this
            // order is the wire layout.
            stream.UnMarshal(ref this.m_eKungfuPos);
            stream.UnMarshal(ref this.m_dwNewEnchantValue);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Debug text lists all four fields, with both enums printed by name through ToString.
            stream.Marshal("PtcG2CAck_OneClickEnchant{");
            stream.Marshal("m_eResult = ");
            stream.Marshal(m_eResult.ToString());
            stream.Marshal(", m_dwRoleID = ");
            stream.Marshal(m_dwRoleID);
            stream.Marshal(", m_eKungfuPos = ");
            stream.Marshal(m_eKungfuPos.ToString());
            stream.Marshal(", m_dwNewEnchantValue = ");
            stream.Marshal(m_dwNewEnchantValue);
            stream.Marshal("}");
            return sb;
        }
    }
}

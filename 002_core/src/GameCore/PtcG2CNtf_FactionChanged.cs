/*
 * Applies a server notice that moves one unit to another faction. Process looks the unit up by ID
 * in the unit factory and assigns the 16-bit faction ID to it, and an unknown unit ID leaves
 * everything unchanged. The wire payload is the unit ID followed by the faction ID. Clone copies
 * an instance by writing it out and reading it back into a blank one.
 */
using GameCore;
using core.unit;
using OBBENOR;

namespace GameCore
{
    // 功能：阵营发生变化通知
    public class PtcG2CNtf_FactionChanged : CProtocol
    {
        public PtcG2CNtf_FactionChanged()
            : base(PROTOCOL_TYPE)
        {
            m_dwUnitID = 0;
            m_wFactionID = 0;
        }

        public const uint PROTOCOL_TYPE = 1107u;    //协议号

        //单元ID
        public uint m_dwUnitID;

        //阵营ID
        public ushort m_wFactionID;

        // 设置阵营
        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            // A direct cast, so a callback object of any other type than CCore throws
            // InvalidCastException.
            CCore core = (CCore)pNetworkCallBack;

            //根据m_dwUnitID查找单位
            CUnit pUnit = core.UnitFactory.GetUnit(m_dwUnitID);

            //存在查找的单位
            if(pUnit != null)
            {
                //设置阵营ID
                pUnit.FactionID = m_wFactionID;
            }

            return;
        }

        public override string GetName()
        {
            return "PtcG2CNtf_FactionChanged";
        }

        public override ushort GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            // Both fields go back to the constructor's zeros.
            m_dwUnitID = 0;
            m_wFactionID = 0;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CNtf_FactionChanged();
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

            stream.Marshal(this.m_dwUnitID);
            // The faction ID is a ushort, so the largest value carried is 65535.
            stream.Marshal(this.m_wFactionID);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_dwUnitID);
            stream.UnMarshal(ref this.m_wFactionID);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces debug text such as PtcG2CNtf_FactionChanged{m_dwUnitID = 12, m_wFactionID =
            // 2}.
            stream.Marshal("PtcG2CNtf_FactionChanged{");
            stream.Marshal("m_dwUnitID = ");
            stream.Marshal(m_dwUnitID);
            stream.Marshal(", m_wFactionID = ");
            stream.Marshal(m_wFactionID);
            stream.Marshal("}");
            return sb;
        }
    }
}

/*
 * Turns a server kill notice into a KillUnitMessage carrying the IDs of the killer and of the dead
 * unit, and posts it to the core's message dispatcher. Process does not look either unit up or
 * check the IDs, so whatever receives the message handles unknown units. The payload is the two
 * IDs, killer first.
 */
using GameCore;
using core.unit;
using OBBENOR;

namespace GameCore
{
    // 功能：杀死单位通知
    public class PtcG2CNtf_KillUnit : CProtocol
    {
        public PtcG2CNtf_KillUnit()
            : base(PROTOCOL_TYPE)
        {
            m_dwKillerID = 0;
            m_dwDeadID = 0;
        }

        public const uint PROTOCOL_TYPE = 909u;    //协议号

        /// <summary>
        /// ID of the unit credited with the kill, passed to KillUnitMessage as the first argument.
        /// </summary>
        public uint m_dwKillerID;
        /// <summary>
        /// ID of the unit that died, passed as the second argument.
        /// </summary>
        public uint m_dwDeadID;

        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pApp = (CCore)pNetworkCallBack;

            // A new message is built on each call from the two uint values, so it keeps the IDs as
            // they were when Process ran, even if this instance is cleared later.
            KillUnitMessage pMessage = new KillUnitMessage(m_dwKillerID, m_dwDeadID);
            pApp.MessageDispatcher.PostMessage(pMessage);

            return;
        }

        public override string GetName()
        {
            return "PtcG2CNtf_KillUnit";
        }

        public override ushort GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            m_dwKillerID = 0;
            m_dwDeadID = 0;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CNtf_KillUnit();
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

            // The killer is written before the dead unit, and UnMarshal reads them in the same
            // order; changing only one side would swap the two IDs.
            stream.Marshal(this.m_dwKillerID);
            stream.Marshal(this.m_dwDeadID);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_dwKillerID);
            stream.UnMarshal(ref this.m_dwDeadID);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces debug text such as PtcG2CNtf_KillUnit{m_dwKillerID = 5, m_dwDeadID = 9}.
            stream.Marshal("PtcG2CNtf_KillUnit{");
            stream.Marshal("m_dwKillerID = ");
            stream.Marshal(m_dwKillerID);
            stream.Marshal(", m_dwDeadID = ");
            stream.Marshal(m_dwDeadID);
            stream.Marshal("}");
            return sb;
        }
    }
}

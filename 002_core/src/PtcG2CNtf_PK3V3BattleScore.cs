/*
 * Carries two uint battle scores, m_dwPK3V3BattleScore101 and m_dwPK3V3BattleScore102, for a PK3V3
 * notification. Process casts the callback to CCore and changes no state, so the values are held
 * only in this instance. Marshal writes 101 then 102, UnMarshal reads them back in the same order,
 * and Clone copies through a fresh stream.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_PK3V3BattleScore : CProtocol
{
    public const uint PROTOCOL_TYPE = 924;

    public uint m_dwPK3V3BattleScore101;

    public uint m_dwPK3V3BattleScore102;

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // A callback of any type other than CCore makes this cast throw InvalidCastException.
        CCore cCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CNtf_PK3V3BattleScore()
        : base(924u)
    {
        m_dwPK3V3BattleScore101 = 0u;
        m_dwPK3V3BattleScore102 = 0u;
    }

    public override string GetName()
    {
        return "PtcG2CNtf_PK3V3BattleScore";
    }

    public override ushort GetProfileLevel()
    {
        return 0;
    }

    public override void Clear()
    {
        m_dwPK3V3BattleScore101 = 0u;
        m_dwPK3V3BattleScore102 = 0u;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return new PtcG2CNtf_PK3V3BattleScore();
    }

    public override CData Clone()
    {
        COctetsStream cOctetsStream = new COctetsStream();
        CData cData = CreateData();
        cOctetsStream.Marshal(this);
        cOctetsStream.UnMarshal(cData);
        return cData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        // The 101 score has to come first on the wire. Reversing the order here without doing the
        // same in UnMarshal would swap the two scores.
        cOctetsStream.Marshal(m_dwPK3V3BattleScore101);
        cOctetsStream.Marshal(m_dwPK3V3BattleScore102);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream cOctetsStream = (COctetsStream)os;
        cOctetsStream.UnMarshal(ref m_dwPK3V3BattleScore101);
        cOctetsStream.UnMarshal(ref m_dwPK3V3BattleScore102);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder cStringBuilder = (CStringBuilder)sb;
        // The output is the class name, then each label with its value separated by ", ", closed
        // by "}".
        cStringBuilder.Marshal("PtcG2CNtf_PK3V3BattleScore{");
        cStringBuilder.Marshal("m_dwPK3V3BattleScore101 = ");
        cStringBuilder.Marshal(m_dwPK3V3BattleScore101);
        cStringBuilder.Marshal(", m_dwPK3V3BattleScore102 = ");
        cStringBuilder.Marshal(m_dwPK3V3BattleScore102);
        cStringBuilder.Marshal("}");
        return sb;
    }
}

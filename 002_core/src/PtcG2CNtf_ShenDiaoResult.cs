/*
 * Carries a win flag, a 16-bit grade, an extra-reward flag and a BattleDropInfo as protocol 1106.
 * The drop info is a nested object created once in the constructor and then reused: Clear empties
 * it in place and UnMarshal fills it in place. Clone copies the whole message, the nested object
 * included, through a stream round trip.
 */
using System;
using OBBENOR;
using GameCore;


public class PtcG2CNtf_ShenDiaoResult : CProtocol
{
    public const uint PROTOCOL_TYPE = 1106;

    public bool m_bWin;
    public UInt16 m_wGrade;
    public bool m_bHasExtraReward;
    public BattleDropInfo m_oExtraReward;

    override public void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        CCore pCore = (CCore)pNetworkCallBack;
    }

    public PtcG2CNtf_ShenDiaoResult() : base(PROTOCOL_TYPE)
    {
        m_bWin = false;
        m_wGrade = 0;
        m_bHasExtraReward = false;
        // This object is created here, and neither Clear nor UnMarshal replaces it, so both can
        // rely on it being non-null.
        m_oExtraReward = new BattleDropInfo();
    }

    override public string GetName()
    {
        return "PtcG2CNtf_ShenDiaoResult";
    }

    override public UInt16 GetProfileLevel()
    {
        return 3;
    }

    override public void Clear()
    {
        m_bWin = false;
        m_wGrade = 0;
        m_bHasExtraReward = false;
        m_oExtraReward.Clear();
    }

    override public CData CreateData()
    {
        return new PtcG2CNtf_ShenDiaoResult();
    }

    override public CData Clone()
    {
        COctetsStream kOStream = new COctetsStream();

        CData kData = this.CreateData();
        kOStream.Marshal(this);
        kOStream.UnMarshal(kData);

        return kData;
    }

    override public IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        kOS.Marshal(m_bWin);
        kOS.Marshal(m_wGrade);
        // The reward object is written after the flag whether the flag is true or false. The
        // reader therefore always consumes it as well.
        kOS.Marshal(m_bHasExtraReward);
        kOS.Marshal(m_oExtraReward);

        return os;
    }

    override public IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream kOS = (COctetsStream)os;
        kOS.UnMarshal(ref m_bWin);
        kOS.UnMarshal(ref m_wGrade);
        kOS.UnMarshal(ref m_bHasExtraReward);
        // The object is passed without ref, so the stream fills the existing object instead of
        // assigning a new one. This is why the constructor must create it.
        kOS.UnMarshal(m_oExtraReward);

        return os;
    }

    override public IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder ksb = (CStringBuilder)sb;
        sb.Marshal("PtcG2CNtf_ShenDiaoResult{");
        sb.Marshal("m_bWin = ");
        sb.Marshal(m_bWin);
        sb.Marshal(", m_wGrade = ");
        sb.Marshal(m_wGrade);
        sb.Marshal(", m_bHasExtraReward = ");
        sb.Marshal(m_bHasExtraReward);
        sb.Marshal(", m_oExtraReward = ");
        sb.Marshal(m_oExtraReward);
        sb.Marshal("}");

        return sb;
    }

}

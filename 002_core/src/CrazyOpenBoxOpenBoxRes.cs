/*
 * Carries a result code and a nested BattleDropInfo record. They are serialized in that order,
 * result first and then drop info, and UnMarshal reads them back in the same order. Clone copies
 * through a temporary stream, and MarshalString prints the enum by its name and the drop info
 * through its own text form.
 */
using OBBENOR;

public class CrazyOpenBoxOpenBoxRes : CData {
    public ECliRetCode m_eResult; // ECliRetCode
    public BattleDropInfo m_oDropInfo; // BattleDropInfo
    public CrazyOpenBoxOpenBoxRes() {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // The nested record is allocated here so that Clear and UnMarshal can fill it in place;
        // both assume it is non-null.
        m_oDropInfo = new BattleDropInfo();
    }
    
    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Resetting the existing object instead of replacing it keeps any outside reference to
        // m_oDropInfo pointing at the live instance.
        m_oDropInfo.Clear();
    }
    
    public override CData CreateData()
    {
        return new CrazyOpenBoxOpenBoxRes();
    }
    
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData copy = CreateData();
        ((IOctetsStream)tmpStream).Marshal(this);
        ((IOctetsStream)tmpStream).UnMarshal(copy);
        return copy;
    }
    
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        // The enum goes through the concrete COctetsStream overload rather than the interface call
        // used for plain integers.
        octetsStream.Marshal(m_eResult);
        ((IOctetsStream)octetsStream).Marshal(m_oDropInfo);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream octetsStream = (COctetsStream)os;
        octetsStream.UnMarshal(ref m_eResult);
        ((IOctetsStream)octetsStream).UnMarshal(m_oDropInfo);
        return os;
    }
    
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder stringBuilder = (CStringBuilder)sb;
        ((IStringBuilder)stringBuilder).Marshal("CrazyOpenBoxOpenBoxRes{");
        ((IStringBuilder)stringBuilder).Marshal("m_eResult = ");
        ((IStringBuilder)stringBuilder).Marshal(m_eResult.ToString());
        ((IStringBuilder)stringBuilder).Marshal(", m_oDropInfo = ");
        ((IStringBuilder)stringBuilder).Marshal(m_oDropInfo);
        ((IStringBuilder)stringBuilder).Marshal("}");
        return sb;
    }
    
}

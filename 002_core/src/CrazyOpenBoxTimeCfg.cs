/*
 * Carries an ID, begin and end time strings, a rank update number and a rank reset time string as
 * a CData record with binary and text serialization. The times stay raw strings, and nothing here
 * parses or checks them. Marshal writes the five fields in declaration order, and UnMarshal must
 * read them in exactly that order. Clone copies the object by pushing it through a new stream into
 * a CreateData instance.
 */
using OBBENOR;

public class CrazyOpenBoxTimeCfg : CData
{
    public uint m_dwID;
    public string m_strBeginTime;
    public string m_strEndTime;
    public uint m_dwRankUpdateTime;
    public string m_strRankResetTime;

    public CrazyOpenBoxTimeCfg()
    {
        m_dwID = 0;
        // Strings start empty rather than null, so Marshal and MarshalString have a value to
        // handle even for a record that was never filled.
        m_strBeginTime = "";
        m_strEndTime = "";
        m_dwRankUpdateTime = 0;
        m_strRankResetTime = "";
    }
    public override void Clear()
    {
        m_dwID = 0;
        m_strBeginTime = "";
        m_strEndTime = "";
        m_dwRankUpdateTime = 0;
        m_strRankResetTime = "";
    }
    public override CData CreateData()
    {
        return new CrazyOpenBoxTimeCfg();
    }
    public override CData Clone()
    {
        COctetsStream buff = new COctetsStream();
        CData targetObj = CreateData();
        buff.Marshal((CData)this);
        buff.UnMarshal(targetObj);

        return targetObj;		
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        buff.Marshal(m_dwID);
        buff.Marshal(m_strBeginTime);
        buff.Marshal(m_strEndTime);
        buff.Marshal(m_dwRankUpdateTime);
        buff.Marshal(m_strRankResetTime);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream buff = (COctetsStream)os;
        // Field order here mirrors Marshal, so adding a field on only one side would shift every
        // later read.
        buff.UnMarshal(ref m_dwID);
        buff.UnMarshal(ref m_strBeginTime);
        buff.UnMarshal(ref m_strEndTime);
        buff.UnMarshal(ref m_dwRankUpdateTime);
        buff.UnMarshal(ref m_strRankResetTime);
        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder rt = (CStringBuilder)sb;
        rt.Marshal("CrazyOpenBoxTimeCfg{");
        rt.Marshal("m_dwID = ");
        rt.Marshal(m_dwID);
        rt.Marshal(", m_strBeginTime = ");
        rt.Marshal(m_strBeginTime);
        rt.Marshal(", m_strEndTime = ");
        rt.Marshal(m_strEndTime);
        rt.Marshal(", m_dwRankUpdateTime = ");
        rt.Marshal(m_dwRankUpdateTime);
        rt.Marshal(", m_strRankResetTime = ");
        rt.Marshal(m_strRankResetTime);
        rt.Marshal("}");
        return sb;
    }
}

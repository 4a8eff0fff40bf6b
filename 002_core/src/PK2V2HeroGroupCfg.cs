/*
 * Holds one configuration record and moves it through the OBBENOR data framework. The record has
 * five uint counts or ids, a probability value, an icon id, a text and three byte values. The
 * constructor and Clear both set every field to zero or an empty string. Marshal and UnMarshal
 * write and read the fields in one fixed order. Clone copies the record by sending it through a
 * new stream, and MarshalString builds a readable dump.
 */
using OBBENOR;

public class PK2V2HeroGroupCfg : CData
{
    public uint m_dwID;
    public uint m_dwVisibleHeroCountS;
    public uint m_dwHideHeroCountS;
    public uint m_dwVisibleHeroCountA;
    public uint m_dwHideHeroCountA;
    public uint m_dwProbability;
    public string m_strIconId;
    public string m_strText;
    /// <summary>
    /// Each of these three byte fields holds a value from 0 to 255.
    /// </summary>
    public byte m_btR;
    public byte m_btG;
    public byte m_btB;

    public PK2V2HeroGroupCfg()
    {
        m_dwID = 0;
        m_dwVisibleHeroCountS = 0;
        m_dwHideHeroCountS = 0;
        m_dwVisibleHeroCountA = 0;
        m_dwHideHeroCountA = 0;
        m_dwProbability = 0;
        m_strIconId = "";
        m_strText = "";
        m_btR = 0;
        m_btG = 0;
        m_btB = 0;
    }

    public override void Clear()
    {
        // Clear sets exactly the constructor's values, so a cleared record matches a newly built
        // one. When a field is added, both places need the same default.
        m_dwID = 0;
        m_dwVisibleHeroCountS = 0;
        m_dwHideHeroCountS = 0;
        m_dwVisibleHeroCountA = 0;
        m_dwHideHeroCountA = 0;
        m_dwProbability = 0;
        m_strIconId = "";
        m_strText = "";
        m_btR = 0;
        m_btG = 0;
        m_btB = 0;
    }

    public override CData CreateData()
    {
        return new PK2V2HeroGroupCfg();
    }

    public override CData Clone()
    {
        // This copies by serialization. The record is marshaled into a fresh stream and read back
        // into a new instance from CreateData, so the copy is only complete if Marshal and
        // UnMarshal cover the same fields.
        COctetsStream os = new COctetsStream();
        OBBENOR.CData msg = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(msg);

        return msg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if another IOctetsStream implementation is passed.
        // Fields must go out in the same order and with the same types that UnMarshal reads them,
        // because moving or adding one on only one side shifts every later field.
        COctetsStream key = (COctetsStream)os;
        key.Marshal(m_dwID);
        key.Marshal(m_dwVisibleHeroCountS);
        key.Marshal(m_dwHideHeroCountS);
        key.Marshal(m_dwVisibleHeroCountA);
        key.Marshal(m_dwHideHeroCountA);
        key.Marshal(m_dwProbability);
        key.Marshal(m_strIconId);
        key.Marshal(m_strText);
        key.Marshal(m_btR);
        key.Marshal(m_btG);
        key.Marshal(m_btB);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream key = (COctetsStream)os;
        key.UnMarshal(ref m_dwID);
        key.UnMarshal(ref m_dwVisibleHeroCountS);
        key.UnMarshal(ref m_dwHideHeroCountS);
        key.UnMarshal(ref m_dwVisibleHeroCountA);
        key.UnMarshal(ref m_dwHideHeroCountA);
        key.UnMarshal(ref m_dwProbability);
        key.UnMarshal(ref m_strIconId);
        key.UnMarshal(ref m_strText);
        key.UnMarshal(ref m_btR);
        key.UnMarshal(ref m_btG);
        key.UnMarshal(ref m_btB);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder key = (CStringBuilder)sb;
        key.Marshal("PK2V2HeroGroupCfg{");
        key.Marshal("m_dwID = ");
        key.Marshal(m_dwID);
        key.Marshal(", m_dwVisibleHeroCountS = ");
        key.Marshal(m_dwVisibleHeroCountS);
        key.Marshal(", m_dwHideHeroCountS = ");
        key.Marshal(m_dwHideHeroCountS);
        key.Marshal(", m_dwVisibleHeroCountA = ");
        key.Marshal(m_dwVisibleHeroCountA);
        key.Marshal(", m_dwHideHeroCountA = ");
        key.Marshal(m_dwHideHeroCountA);
        key.Marshal(", m_dwProbability = ");
        key.Marshal(m_dwProbability);
        key.Marshal(", m_strIconId = ");
        key.Marshal(m_strIconId);
        key.Marshal(", m_strText = ");
        key.Marshal(m_strText);
        key.Marshal(", m_btR = ");
        // Casting to int selects the integer overload, so a byte such as 200 appears in the dump
        // as the number 200.
        key.Marshal((int)m_btR);
        key.Marshal(", m_btG = ");
        key.Marshal((int)m_btG);
        key.Marshal(", m_btB = ");
        key.Marshal((int)m_btB);
        key.Marshal("}");
        return sb;
    }
}

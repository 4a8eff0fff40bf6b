/*
 * Holds three ushort fields as a serializable record in the same CData pattern. The constructor
 * and Clear zero them, Marshal and UnMarshal write and read them in a fixed order, Clone copies
 * them through a scratch stream, and MarshalString renders them as text.
 */
using OBBENOR;

public class TiLiTableCfg : CData
{
    public ushort m_wAccountLevel;
    public ushort m_wRestoreTiLi;					// 自动恢复的体力值
    public ushort m_wTiLiMax;

    public TiLiTableCfg()
    {
        m_wAccountLevel = 0;
        m_wRestoreTiLi = 0;
        m_wTiLiMax = 0;
    }

    public override void Clear()
    {
        m_wAccountLevel = 0;
        m_wRestoreTiLi = 0;
        m_wTiLiMax = 0;
    }

    public override CData CreateData()
    {
        return new TiLiTableCfg();
    }

    public override CData Clone()
    {
        CData oKey = CreateData();
        COctetsStream oTmpData = new COctetsStream();
        oTmpData.Marshal(this);
        oTmpData.UnMarshal(oKey);
        return oKey;
    }

    /// <summary>
    /// Writes m_wAccountLevel, m_wRestoreTiLi and m_wTiLiMax in that order as ushort values.
    /// UnMarshal reads them back in the same order, so changing a field's type here without
    /// changing it there misaligns every later read.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.Marshal(m_wAccountLevel);
        o.Marshal(m_wRestoreTiLi);
        o.Marshal(m_wTiLiMax);

        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream o = (COctetsStream)os;

        o.UnMarshal(ref m_wAccountLevel);
        o.UnMarshal(ref m_wRestoreTiLi);
        o.UnMarshal(ref m_wTiLiMax);

        return os;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder o = (CStringBuilder)sb;
        o.Marshal("TiLiTableCfg{");
        o.Marshal("m_wAccountLevel = ");
        o.Marshal(m_wAccountLevel);
        o.Marshal(", m_wRestoreTiLi = ");
        o.Marshal(m_wRestoreTiLi);
        o.Marshal(", m_wTiLiMax = ");
        o.Marshal(m_wTiLiMax);
        o.Marshal("}");
        return sb;
    }
}

/*
 * Holds one configuration entry with five ushort values (key, season, hero, hero key and weight)
 * and a list of ushort buff ids. It moves the entry through the OBBENOR framework. The list is
 * created once in the constructor, and the methods here only empty or fill it. Clone copies the
 * entry by marshaling it into a fresh stream and unmarshaling into a new instance. Marshal and
 * UnMarshal must handle the six fields in the same order.
 */
using OBBENOR;
using System.Collections.Generic;

public class PK2V2HotHeroCfg : CData
{
    public ushort m_wKeyID;
    public ushort m_wSeasonID;
    public ushort m_wHeroID;
    public ushort m_wHeroKeyID;
    public ushort m_wHeroWeight;
    public List<ushort> m_oHeroBuffs;

    public PK2V2HotHeroCfg()
    {
        m_wKeyID = 0;
        m_wSeasonID = 0;
        m_wHeroID = 0;
        m_wHeroKeyID = 0;
        m_wHeroWeight = 0;
        // The list must exist before UnMarshal runs, because UnMarshal fills it through this
        // reference.
        m_oHeroBuffs = new List<ushort>();
    }

    public override void Clear()
    {
        m_wKeyID = 0;
        m_wSeasonID = 0;
        m_wHeroID = 0;
        m_wHeroKeyID = 0;
        m_wHeroWeight = 0;
        // The list is emptied in place, not reallocated, so any other code holding this list sees
        // it become empty too.
        m_oHeroBuffs.Clear();
    }

    public override CData CreateData()
    {
        return new PK2V2HotHeroCfg();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        OBBENOR.CData msg = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(msg);

        return msg;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream key = (COctetsStream)os;
        key.Marshal(m_wKeyID);
        key.Marshal(m_wSeasonID);
        key.Marshal(m_wHeroID);
        key.Marshal(m_wHeroKeyID);
        key.Marshal(m_wHeroWeight);
        // The list goes out after the five scalar fields, and UnMarshal reads it at that same
        // position.
        key.Marshal(m_oHeroBuffs);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream key = (COctetsStream)os;
        key.UnMarshal(ref m_wKeyID);
        key.UnMarshal(ref m_wSeasonID);
        key.UnMarshal(ref m_wHeroID);
        key.UnMarshal(ref m_wHeroKeyID);
        key.UnMarshal(ref m_wHeroWeight);
        // The list is passed without ref, so UnMarshal can only fill the existing instance. This
        // is why the constructor allocates it and Clear only empties it.
        key.UnMarshal(m_oHeroBuffs);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder key = (CStringBuilder)sb;
        key.Marshal("PK2V2HotHeroCfg{");
        key.Marshal("m_wKeyID = ");
        key.Marshal(m_wKeyID);
        key.Marshal(", m_wSeasonID = ");
        key.Marshal(m_wSeasonID);
        key.Marshal(", m_wHeroID = ");
        key.Marshal(m_wHeroID);
        key.Marshal(", m_wHeroKeyID = ");
        key.Marshal(m_wHeroKeyID);
        key.Marshal(", m_wHeroWeight = ");
        key.Marshal(m_wHeroWeight);
        key.Marshal(", m_oHeroBuffs = ");
        key.Marshal(m_oHeroBuffs);
        key.Marshal("}");
        return sb;
    }
}

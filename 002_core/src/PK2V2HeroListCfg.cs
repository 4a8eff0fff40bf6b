/*
 * Holds one configuration entry that pairs a uint hero id with an E2V2HeroQuality value and a
 * probability. It has the standard OBBENOR members: reset to defaults, copying by a stream round
 * trip, binary serialization in a fixed order, and a text dump.
 */
using OBBENOR;

public class PK2V2HeroListCfg : CData
{
    public uint m_dwHeroID;
    public E2V2HeroQuality m_eHeroQuality;
    public uint m_dwProbability;

    public PK2V2HeroListCfg()
    {
        m_dwHeroID = 0;
        // Clear restores the same EHQ_HERO_S default, so a reset entry equals a new one.
        m_eHeroQuality = E2V2HeroQuality.EHQ_HERO_S;
        m_dwProbability = 0;
    }

    public override void Clear()
    {
        m_dwHeroID = 0;
        m_eHeroQuality = E2V2HeroQuality.EHQ_HERO_S;
        m_dwProbability = 0;
    }

    public override CData CreateData()
    {
        return new PK2V2HeroListCfg();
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
        // The cast throws InvalidCastException for any other IOctetsStream implementation. The
        // enum is handed to the stream as its own type, and UnMarshal must read it back at the
        // same position, between the id and the probability.
        COctetsStream key = (COctetsStream)os;
        key.Marshal(m_dwHeroID);
        key.Marshal(m_eHeroQuality);
        key.Marshal(m_dwProbability);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream key = (COctetsStream)os;
        key.UnMarshal(ref m_dwHeroID);
        key.UnMarshal(ref m_eHeroQuality);
        key.UnMarshal(ref m_dwProbability);
        return os;
    }

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder key = (CStringBuilder)sb;
        key.Marshal("PK2V2HeroListCfg{");
        key.Marshal("m_dwHeroID = ");
        key.Marshal(m_dwHeroID);
        key.Marshal(", m_eHeroQuality = ");
        // For a defined value, ToString gives the member name, such as EHQ_HERO_S, so the dump
        // shows a name rather than the stored number.
        key.Marshal(m_eHeroQuality.ToString());
        key.Marshal(", m_dwProbability = ");
        key.Marshal(m_dwProbability);
        key.Marshal("}");
        return sb;
    }
}

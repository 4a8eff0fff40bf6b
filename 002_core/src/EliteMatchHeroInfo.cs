/*
 * Holds a sorted map of UnitSavedInfo keyed by uint, a scene ID and a round byte, and moves them
 * through a COctetsStream in a fixed order: map, scene ID, then round. Clone builds a fresh
 * instance with CreateData, writes this object into a new stream and reads that stream back into
 * the new instance, so Marshal and UnMarshal must keep the same field order.
 */
using OBBENOR;
using System.Collections.Generic;

public class EliteMatchHeroInfo : CData
{
	public	SortedDictionary<uint, UnitSavedInfo>		m_oHeroInfo;
	public	ulong		m_qwSceneID;
	public	byte		m_btGameRound;

	public EliteMatchHeroInfo()
	{
		m_oHeroInfo = new SortedDictionary<uint, UnitSavedInfo>();
		m_qwSceneID = (ulong)0;
		m_btGameRound = 0;
	}

	public override void Clear()
	{
		// Empties the existing map instead of replacing it, so the instance keeps the dictionary
		// object it was constructed with.
		m_oHeroInfo.Clear();
		m_qwSceneID = (ulong)0;
		m_btGameRound = 0;
	}

	public override CData CreateData()
	{
		return new EliteMatchHeroInfo();
	}

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData data = this.CreateData();
        os.Marshal(this);
        os.UnMarshal(data);
        return data;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.Marshal(m_oHeroInfo);
		os.Marshal(m_qwSceneID);
		os.Marshal(m_btGameRound);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(m_oHeroInfo);
		os.UnMarshal(ref m_qwSceneID);
		os.UnMarshal(ref m_btGameRound);
		return os;
	}

    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder os = (CStringBuilder)sb;
        sb.Marshal("EliteMatchHeroInfo{");
        sb.Marshal("m_oHeroInfo = ");
        os.Marshal(m_oHeroInfo);
        sb.Marshal(", m_qwSceneID = ");
        sb.Marshal(m_qwSceneID);
        sb.Marshal(", m_btGameRound = ");
        // The byte is cast to int so the integer overload prints it as a number.
        sb.Marshal((int)m_btGameRound);
        sb.Marshal("}");
        return sb;
    }

}

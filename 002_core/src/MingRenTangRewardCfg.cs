/*
 * Maps a rank to a drop id and serializes the pair through COctetsStream, rank first. Clone writes
 * this object to a new stream and reads it back into an instance from CreateData, so UnMarshal
 * must keep Marshal's order.
 */
using OBBENOR;

public class MingRenTangRewardCfg : CData
{
	public uint m_dwRank;
	public uint m_dwDropID;
	public MingRenTangRewardCfg()
	{
		m_dwRank = 0;
		m_dwDropID = 0;
	}
	public override void Clear()
	{
		m_dwRank = 0;
		m_dwDropID = 0;
	}
	public override CData CreateData()
	{
		return new MingRenTangRewardCfg();
	}
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData data = CreateData();
		os.Marshal(this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwRank);
		_os_.Marshal(m_dwDropID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		// Rank is read before drop id to mirror Marshal. Both fields are uint, so swapping the two
		// reads would silently exchange the values.
		_os_.UnMarshal(ref m_dwRank);
		_os_.UnMarshal(ref m_dwDropID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _os_ = (CStringBuilder)sb;
		_os_.Marshal("MingRenTangRewardCfg{");
		_os_.Marshal("m_dwRank = ");
		_os_.Marshal(m_dwRank);
		_os_.Marshal(", m_dwDropID = ");
		_os_.Marshal(m_dwDropID);
		_os_.Marshal("}");
		return sb;
	}
}

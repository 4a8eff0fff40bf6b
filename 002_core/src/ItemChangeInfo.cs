/*
 * Pairs an unsigned item ID with an unsigned 16-bit delta and serializes them to the stream and to
 * text. Clone builds its copy by marshalling into a new stream and unmarshalling into a CreateData
 * instance.
 */
using OBBENOR;
using System;

public class ItemChangeInfo : CData
{
	public UInt32 m_dwItemID; 
	/// <summary>
	/// As UInt16 the delta cannot hold a negative number; its range is 0 to 65535.
	/// </summary>
	public UInt16 m_wItemDelta; 
 	public ItemChangeInfo()
 	{
		m_dwItemID = (UInt32) 0;
		m_wItemDelta = (UInt16) 0;
 	}
	public override void Clear()
	{
		m_dwItemID = (UInt32) 0;
		m_wItemDelta = (UInt16) 0;
	}
	public override CData CreateData()
	{
		return new ItemChangeInfo();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData clone = CreateData();

		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.Marshal(m_dwItemID);
		coctets.Marshal(m_wItemDelta);
		return coctets;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctets = (COctetsStream) os;
		coctets.UnMarshal(ref this.m_dwItemID);
		coctets.UnMarshal(ref this.m_wItemDelta);
		return coctets;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("ItemChangeInfo{");
		csb.Marshal("m_dwItemID = ");
		csb.Marshal(m_dwItemID);
		csb.Marshal(", m_wItemDelta = ");
		csb.Marshal(m_wItemDelta);
		csb.Marshal("}");
		return sb;
	}
}

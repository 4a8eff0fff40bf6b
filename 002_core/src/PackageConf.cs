/*
 * Holds a package ID, two amounts, a price and a list of ItemChangeInfo entries, and serializes
 * them through a COctetsStream with the list nested between the scalar fields. Clone copies by
 * marshaling into a new stream and unmarshaling into a fresh instance. That instance fills the
 * list its own constructor created, rather than sharing this object's list.
 */
using System.Collections.Generic;
using OBBENOR;

public class PackageConf : CData
{
    /* members*/	public ushort	m_wPackageID;
    /* members*/	public int	m_nGold;
    /* members*/	public uint	m_dwYuanBao;
    /* members*/	public List<ItemChangeInfo>	m_oItems;
    /* members*/	public uint	m_dwPrice;
    /* ctor    */	public PackageConf()
    /* ctor    */	{
	        m_wPackageID = 0;
	        // m_nGold is a signed int while the other amounts are unsigned, so only this field can
	        // carry a negative value.
	        m_nGold = 0;
	        m_dwYuanBao = 0;
	        m_oItems = new List<ItemChangeInfo>();
	        m_dwPrice = 0;
    /* ctor    */	}
    /* Clear   */	public override void Clear()
    /* Clear   */	{
	        m_wPackageID = 0;
	        m_nGold = 0;
	        m_dwYuanBao = 0;
	        // The list is emptied in place, not replaced, so a reference to m_oItems taken earlier
	        // still points at this object's list.
	        m_oItems.Clear();
	        m_dwPrice = 0;
    /* Clear   */	}
    /* Creat   */	public override CData CreateData()
    /* Creat   */	{
    /* Creat   */		return new PackageConf();
    /* Creat   */	}
    /* Clone   */	public override CData Clone()
    /* Clone   */	{
    /* Clone   */		COctetsStream os = new COctetsStream();
    /* Clone   */		CData data = CreateData();
    /* Clone   */		os.Marshal(this);
    /* Clone   */		os.UnMarshal(data);
    /* Clone   */		return data;	
    /* Clone   */	}
    /* Marshal */	public override IOctetsStream Marshal(IOctetsStream os)
    /* Marshal */	{
    /* Marshal */		COctetsStream stream = (COctetsStream)os;
	        stream.Marshal(m_wPackageID);
	        stream.Marshal(m_nGold);
	        stream.Marshal(m_dwYuanBao);
	        stream.Marshal(m_oItems);
	        stream.Marshal(m_dwPrice);
    /* Marshal */		return os;
    /* Marshal */	}
    /* UnMarsha */	public override IOctetsStream UnMarshal(IOctetsStream os)
    /* UnMarsha */	{
    /* UnMarsha */		COctetsStream stream = (COctetsStream)os;
	        stream.UnMarshal(ref m_wPackageID);
	        stream.UnMarshal(ref m_nGold);
	        stream.UnMarshal(ref m_dwYuanBao);
	        // The list is passed without ref, so UnMarshal fills the list object this instance
	        // already holds. That list must not be null here, and Clear keeps it non-null by
	        // emptying it.
	        stream.UnMarshal(m_oItems);
	        stream.UnMarshal(ref m_dwPrice);
    /* UnMarsha */		return os;
    /* UnMarsha */	}
    /* MarShalSt */	public override IStringBuilder MarshalString(IStringBuilder sb)
    /* MarShalSt */	{
    /* MarShalSt */		CStringBuilder stream = (CStringBuilder)sb;
    /* MarShalSt */		stream.Marshal("PackageConf{");
    /* MarShalSt */		stream.Marshal("m_wPackageID = ");
    /* MarShalSt */		stream.Marshal(m_wPackageID);
    /* MarShalSt */		stream.Marshal(", m_nGold = ");
    /* MarShalSt */		stream.Marshal(m_nGold);
    /* MarShalSt */		stream.Marshal(", m_dwYuanBao = ");
    /* MarShalSt */		stream.Marshal(m_dwYuanBao);
    /* MarShalSt */		stream.Marshal(", m_oItems = ");
    /* MarShalSt */		stream.Marshal(m_oItems);
    /* MarShalSt */		stream.Marshal(", m_dwPrice = ");
    /* MarShalSt */		stream.Marshal(m_dwPrice);
    /* MarShalSt */		stream.Marshal("}");
    /* MarShalSt */		return sb;
    /* MarShalSt */	}
};

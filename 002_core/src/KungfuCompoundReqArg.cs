/*
 * Wraps one UInt32 kungfu ID for transport. Marshal and UnMarshal write and read only that field,
 * and Clone copies the object by a stream round trip into a fresh instance from CreateData.
 */
using System;
using OBBENOR;


public class KungfuCompoundReqArg : CData
{
	public UInt32 m_dwKungfuID;

	public KungfuCompoundReqArg()
	{
		m_dwKungfuID = 0;
	}
	public override void Clear()
	{
		m_dwKungfuID = 0;
	}
	public override CData CreateData()
	{
		return new KungfuCompoundReqArg();
	}
	public override CData Clone()
	{
		COctetsStream oStream = new COctetsStream();
		CData oClone = this.CreateData();
		oStream.Marshal(this);
		oStream.UnMarshal(oClone);
		return oClone;
	}

	////////////////////////////////////////////////////////////////////////////
	// IOctetsStream
	////////////////////////////////////////////////////////////////////////////
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.Marshal(m_dwKungfuID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oStream = (COctetsStream)os;
		oStream.UnMarshal(ref m_dwKungfuID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder oStringBuilder = (CStringBuilder)sb;
		// With the default ID this produces "KungfuCompoundReqArg{m_dwKungfuID = 0}".
		oStringBuilder.Marshal("KungfuCompoundReqArg{");
		oStringBuilder.Marshal("m_dwKungfuID = ");
		oStringBuilder.Marshal(m_dwKungfuID);
		oStringBuilder.Marshal("}");
		return sb;
	}
}

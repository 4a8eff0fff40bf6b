/*
 * Wraps a list of TianTiSeasonInfo records as a CData that can be written to and read from a
 * COctetsStream, copied through a stream round trip, and printed as text.
 */
using System.Collections.Generic;
using OBBENOR;

public class TianTiInfo : CData
{
	public List<TianTiSeasonInfo> m_oVecTianTiSeasonInfo;
	
	public TianTiInfo()
	{
	    m_oVecTianTiSeasonInfo = new List<TianTiSeasonInfo>();
	}
	public override void Clear()
	{
		m_oVecTianTiSeasonInfo.Clear();
	}
	public override CData CreateData()
	{
		return new TianTiInfo();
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
	    // AUTO_SIZE_MARSHAL_BEGIN
	    COctetsStream _os_ = (COctetsStream)os;
	    _os_.Marshal(m_oVecTianTiSeasonInfo);
	    // AUTO_SIZE_MARSHAL_END
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
	    // AUTO_SIZE_UNMARSHAL_BEGIN
	    COctetsStream _os_ = (COctetsStream)os;
	    // The list is passed without ref, so it is filled in place and must already exist; the
	    // constructor allocates it and Clear only empties it.
	    _os_.UnMarshal(m_oVecTianTiSeasonInfo);
	    // AUTO_SIZE_UNMARSHAL_END
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
	    // AUTO_SIZE_MARSHALSTRING_BEGIN
	    CStringBuilder _sb_ = (CStringBuilder)sb;
	    // The printed text holds only the type name in braces; no entries from the list appear in
	    // it.
	    _sb_.Marshal("TianTiInfo{");
	    _sb_.Marshal("}");
	    // AUTO_SIZE_MARSHALSTRING_END
		return sb;
	}
}

/*
 * Carries only a result code as the reply to claiming a daily payment reward, with success as both
 * the constructed and the cleared state. Clone copies it by marshalling this one field into a
 * fresh COctetsStream and reading it back into a new instance made by CreateData.
 */
using OBBENOR;
public class GetDailyPayRewardRes : OBBENOR.CData{
	// @maco_property(begin)
	public ECliRetCode m_eResult;	// 方法执行结果
	// @maco_property(end)

	public GetDailyPayRewardRes()
	    {
	// @maco_property_init(begin)
	m_eResult = ECliRetCode.ECRC_SUCCESS;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new GetDailyPayRewardRes(); }
	public override OBBENOR.CData Clone()
	{
		// @maco_protocol_clone(begin)
		COctetsStream os = new COctetsStream();
		OBBENOR.CData new_data = CreateData();
		os.Marshal(this);
		os.UnMarshal(new_data);
		return new_data;
		// @maco_protocol_clone(end)
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_marshal(begin)
		s.Marshal(m_eResult);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_eResult);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GetDailyPayRewardRes{");
		s.Marshal("m_eResult = ");
		// Enum ToString writes the member name rather than the number, so the text form shows, for
		// example, ECRC_SUCCESS.
		s.Marshal(m_eResult.ToString());
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};

/*
 * Carries the reply to the matching request: a result code and one uint end timestamp. Both start
 * as success and zero, and Clear restores those values, so a reset object cannot be told apart
 * from a new one. Marshal writes the result code before the timestamp and UnMarshal reads them in
 * that order, which Clone depends on when it copies through a fresh COctetsStream.
 */
using OBBENOR;
public class GetTiliWeekCardTiliRes : OBBENOR.CData{
	// @maco_property(begin)
	public ECliRetCode m_eResult;	// 方法执行结果
	public uint m_dwTiliWeekCardEndTime;	// 体力周卡结束时间戳
	// @maco_property(end)

	public GetTiliWeekCardTiliRes()
	    {
	// @maco_property_init(begin)
	m_eResult = ECliRetCode.ECRC_SUCCESS;
	m_dwTiliWeekCardEndTime = 0;
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwTiliWeekCardEndTime = 0;
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new GetTiliWeekCardTiliRes(); }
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
		s.Marshal(m_dwTiliWeekCardEndTime);
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		s.UnMarshal( ref m_eResult);
		s.UnMarshal( ref m_dwTiliWeekCardEndTime);
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GetTiliWeekCardTiliRes{");
		s.Marshal("m_eResult = ");
		s.Marshal(m_eResult.ToString());
		s.Marshal(", m_dwTiliWeekCardEndTime = ");
		s.Marshal(m_dwTiliWeekCardEndTime);
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};

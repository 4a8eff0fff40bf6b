/*
 * Defines an empty request: no fields are marshalled, unmarshalled or cleared, so its serialized
 * form carries no data of its own. Clone goes through a fresh COctetsStream anyway and returns a
 * new instance from CreateData, and MarshalString gives only the class name followed by empty
 * braces.
 */
using OBBENOR;
public class GetTiliWeekCardTiliArg : OBBENOR.CData{
	// @maco_property(begin)
	// @maco_property(end)

	public GetTiliWeekCardTiliArg()
	    {
	// @maco_property_init(begin)
	// @maco_property_init(end)
	}

	public override void Clear()
	{
		// @maco_primitive_property_clear(begin)
		// @maco_primitive_property_clear(end)
	}

	public override OBBENOR.CData CreateData() { return new GetTiliWeekCardTiliArg(); }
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
		// @maco_property_marshal(end)
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		// Even with nothing to read, the cast throws InvalidCastException for a stream that is not
		// a COctetsStream.
		COctetsStream s = (COctetsStream)os;
		// @maco_property_unmarshal(begin)
		// @maco_property_unmarshal(end)
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		CStringBuilder s = (CStringBuilder)sb;
		// @maco_property_marshalstring(begin)
		s.Marshal("GetTiliWeekCardTiliArg{");
		s.Marshal("}");
		// @maco_property_marshalstring(end)
		return sb;
	}
};

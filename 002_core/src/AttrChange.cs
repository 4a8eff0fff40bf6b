/// <summary>
/// Holds a weight and two signed offsets. Marshal and UnMarshal write and read them in one fixed
/// order. Clone copies by writing to a new COctetsStream and reading back into a fresh CreateData
/// instance, and MarshalString renders the fields as text.
/// </summary>
public class AttrChange : OBBENOR.CData
{
	//权重
	public uint m_dwWeight;
	//加成的数值01
	public int m_nOffset1;
	//加成的数值02
	public int m_nOffset2;

	public AttrChange()
	{
		m_dwWeight = 0;
		m_nOffset1 = 0;
		m_nOffset2 = 0;
	}

	public override void Clear()
	{
		m_dwWeight = 0;
		m_nOffset1 = 0;
		m_nOffset2 = 0;
	}

	public override OBBENOR.CData CreateData()
	{
		return new AttrChange();
	}

	public override OBBENOR.CData Clone()
	{
        COctetsStream stream = new COctetsStream();
        stream.Marshal(this);
		OBBENOR.CData Result = CreateData();
        stream.UnMarshal(Result);
		return Result;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        streamOS.Marshal(m_dwWeight);
        streamOS.Marshal(m_nOffset1);
        streamOS.Marshal(m_nOffset2);
		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
        COctetsStream streamOS = (COctetsStream)os;
        // Reads must follow the write order in Marshal exactly: weight, then offset 1, then offset
        // 2. Adding or reordering a field means changing both methods together, or every later
        // value is read from the wrong position.
        streamOS.UnMarshal(ref m_dwWeight);
        streamOS.UnMarshal(ref m_nOffset1);
        streamOS.UnMarshal(ref m_nOffset2);
		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
        CStringBuilder sbx = (CStringBuilder)sb;
        sbx.Marshal("AttrChange{");
        sbx.Marshal("m_dwWeight = ");
        sbx.Marshal(m_dwWeight);
        sbx.Marshal(", m_nOffset1 = ");
        sbx.Marshal(m_nOffset1);
        sbx.Marshal(", m_nOffset2 = ");
        sbx.Marshal(m_nOffset2);
        sbx.Marshal("}");
		return sb;
	}
};

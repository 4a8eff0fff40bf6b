/*
 * Defines two small message bodies. SubGuildWarRewardAmountArg carries one ulong account ID, and
 * SubGuildWarRewardAmountRes carries one ECliRetCode result. Both follow the same CData pattern:
 * Clone copies by marshaling into a new stream and unmarshaling into a CreateData instance.
 */
using OBBENOR;
public class SubGuildWarRewardAmountArg : CData
{
	public ulong m_qwAccountID;

	public SubGuildWarRewardAmountArg()
	{
		m_qwAccountID = 0uL;
	}

	public override void Clear()
	{
		m_qwAccountID = 0uL;
	}

	public override CData CreateData()
	{
		return new SubGuildWarRewardAmountArg();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_qwAccountID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.UnMarshal(ref m_qwAccountID);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("SubGuildWarRewardAmountArg{");
		cStringBuilder.Marshal("m_qwAccountID = ");
		cStringBuilder.Marshal(m_qwAccountID);
		cStringBuilder.Marshal("}");
		return sb;
	}
}
public class SubGuildWarRewardAmountRes : CData
{
	public ECliRetCode m_eResult;

	public SubGuildWarRewardAmountRes()
	{
		// A new or cleared result holds ECRC_SUCCESS, so an object whose field is never set reads
		// as success.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

	public override CData CreateData()
	{
		return new SubGuildWarRewardAmountRes();
	}

	public override CData Clone()
	{
		COctetsStream cOctetsStream = new COctetsStream();
		CData cData = CreateData();
		cOctetsStream.Marshal(this);
		cOctetsStream.UnMarshal(cData);
		return cData;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		cOctetsStream.Marshal(m_eResult);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cOctetsStream = (COctetsStream)os;
		// Passed by ref so the stream can store the decoded enum value directly in the field.
		cOctetsStream.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder cStringBuilder = (CStringBuilder)sb;
		cStringBuilder.Marshal("SubGuildWarRewardAmountRes{");
		cStringBuilder.Marshal("m_eResult = ");
		// ToString prints the enum member's name, or the number if the value matches no defined
		// member.
		cStringBuilder.Marshal(m_eResult.ToString());
		cStringBuilder.Marshal("}");
		return sb;
	}
}

/*
 * Nests an AccountSummary and an AccountMainData behind an account ID. It hands reset,
 * serialization and text output to those two child objects, so one call on the parent covers the
 * whole tree.
 */
using OBBENOR;

/// <summary>
/// 保存在Server的AccountInfo张数据结构
/// </summary>
public class AccountInfo : CData
{
	public ulong m_qwAccountID;
	public AccountSummary m_oAccountSummary;
	public AccountMainData m_oAccountMainData;

	public AccountInfo()
	{
		// Both children are allocated here and not reassigned anywhere in this class, which Clear
		// and UnMarshal rely on because they call into the existing objects.
		m_qwAccountID = 0;
		this.m_oAccountSummary = new AccountSummary();
		this.m_oAccountMainData = new AccountMainData();
	}

	public override void Clear()
	{
		m_qwAccountID = 0;
		this.m_oAccountSummary.Clear();
		this.m_oAccountMainData.Clear();
	}

	public override CData CreateData()
	{
		AccountInfo ret = new AccountInfo();
		return ret;
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);

		CData ret = this.CreateData();
		os.UnMarshal(ret);

		return ret;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream objStream = (COctetsStream)os;
		objStream.Marshal(this.m_qwAccountID);
		objStream.Marshal(this.m_oAccountSummary);
		objStream.Marshal(this.m_oAccountMainData);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream objStream = (COctetsStream)os;
		objStream.UnMarshal(ref this.m_qwAccountID);
		// Children are read into the objects already held, without ref, in the same order Marshal
		// writes them: ID, then summary, then main data.
		objStream.UnMarshal(this.m_oAccountSummary);
		objStream.UnMarshal(this.m_oAccountMainData);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder objSb = (CStringBuilder)sb;
		objSb.Marshal("AccountInfo{");
		objSb.Marshal("m_qwAccountID = ");
		objSb.Marshal(this.m_qwAccountID);
		objSb.Marshal(", m_oAccountSummary = ");
		objSb.Marshal(this.m_oAccountSummary);
		objSb.Marshal(", m_oAccountMainData = ");
		objSb.Marshal(this.m_oAccountMainData);
		objSb.Marshal("}");
		return sb;
	}

}

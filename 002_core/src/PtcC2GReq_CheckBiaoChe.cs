/*
 * Defines protocol 154, carrying a single byte slot number; it returns true from IsCanCache and
 * otherwise follows the same reset, clone and stream pattern as the other protocol classes.
 */
using OBBENOR;
public class PtcC2GReq_CheckBiaoChe : OBBENOR.CProtocol
{
	/// <summary>
	/// Must equal the literal passed to base.
	/// </summary>
	public const uint PROTOCOL_TYPE = 154;
	/// <summary>
	/// A byte, so slot values range from 0 to 255.
	/// </summary>
	public byte		 m_btSlot;
	public PtcC2GReq_CheckBiaoChe()
		: base(154)
	{
		m_btSlot = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_CheckBiaoChe";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_btSlot = 0;
	}

	/// <summary>
	/// Returns true whatever the slot value is.
	/// </summary>
	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_CheckBiaoChe();
	}

	public override CData Clone()
	{
		COctetsStream oos = new COctetsStream();
		CData res = CreateData();
		oos.Marshal(this);
		oos.UnMarshal(res);
		return res;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.Marshal(m_btSlot);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct_os = (COctetsStream)os;
		oct_os.UnMarshal(ref m_btSlot);
		return os;
	}

	/** 格式化输出给字符串流 */
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder str = (CStringBuilder)sb;
		str.Marshal("PtcC2GReq_CheckBiaoChe{");
		str.Marshal("m_btSlot = ");
		str.Marshal(m_btSlot);
		str.Marshal("}");
		return sb;
	}
}

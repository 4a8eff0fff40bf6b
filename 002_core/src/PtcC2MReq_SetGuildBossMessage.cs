/*
 * Protocol message with type 0x2E0, matching the 736 given to the base constructor, that carries a
 * single message string. It overrides IsCanCache to return true. Otherwise it follows the same
 * Marshal, UnMarshal, Clone and MarshalString pattern as the other messages, with the string as
 * the only field on the wire.
 */
using System;

public class PtcC2MReq_SetGuildBossMessage : OBBENOR.CProtocol
{
	public const uint PROTOCOL_TYPE = 0x2E0;
	public string m_strMessage;

	public PtcC2MReq_SetGuildBossMessage() : base(736)
	{
		m_strMessage = "";
	}

	public override string GetName()
	{
		return "PtcC2MReq_SetGuildBossMessage";
	}

	public override UInt16 GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		// Reset to an empty string, the same value the constructor sets.
		m_strMessage = "";
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override OBBENOR.CData CreateData()
	{
		return new PtcC2MReq_SetGuildBossMessage();
	}

	public override OBBENOR.CData Clone()
	{
		var os = new COctetsStream();
		OBBENOR.CData clone = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(clone);
		return clone;
	}

	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.Marshal(m_strMessage);

		return os;
	}

	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		var ros = os as COctetsStream;
		ros.UnMarshal(ref m_strMessage);

		return os;
	}

	public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
	{
		var csb = sb as CStringBuilder;
		csb.Marshal("PtcC2MReq_SetGuildBossMessage{");
		csb.Marshal("m_strMessage = ");
		csb.Marshal(m_strMessage);
		csb.Marshal("}");
		return sb;
	}
}

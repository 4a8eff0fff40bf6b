/*
 * Defines a client-to-game-server request that carries one unsigned theme ID and passes protocol
 * type 1053 to its base. The constructor and Clear both reset the ID to zero, and Marshal and
 * UnMarshal write and read that single field. Clone builds its copy by marshalling this instance
 * into a new stream, then unmarshalling that stream into a fresh object from CreateData.
 */
using System;
using OBBENOR;

/// <summary>
/// 玩家请求魂匣主题
/// Client->GameServer
/// </summary>
public class PtcC2GReq_SoulBoxTheme : CProtocol
{
	public const uint PROTOCOL_TYPE = 1053;

	public uint m_dwSoulBoxThemeID; // 魂匣主题ID

	public PtcC2GReq_SoulBoxTheme() 
		: base(PROTOCOL_TYPE)
	{
		m_dwSoulBoxThemeID = 0;
	}

	public override string GetName()
	{
		return "PtcC2GReq_SoulBoxTheme";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_dwSoulBoxThemeID = 0;
	}

	public override Boolean IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GReq_SoulBoxTheme();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData copy = CreateData();
		((IOctetsStream)os).Marshal((CData)this);
		((IOctetsStream)os).UnMarshal(copy);
		
		return copy;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// Marshal and UnMarshal must handle fields in the same order, because the stream holds
		// only raw values and no field names.
		COctetsStream tos = (COctetsStream)os;
		((IOctetsStream)tos).Marshal(m_dwSoulBoxThemeID);		

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream tos = (COctetsStream)os;
		((IOctetsStream)tos).UnMarshal(ref m_dwSoulBoxThemeID);		

		return os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder tsb = (CStringBuilder)sb;
		((IStringBuilder)tsb).Marshal("PtcC2GReq_SoulBoxTheme{");
		((IStringBuilder)tsb).Marshal("m_dwSoulBoxThemeID = ");
		((IStringBuilder)tsb).Marshal(m_dwSoulBoxThemeID);
		((IStringBuilder)tsb).Marshal("}");
		return sb;
	}

}

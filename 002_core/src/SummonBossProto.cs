/*
 * Holds five request messages and three CData records for the summon boss feature, all built on
 * one serialization pattern. Each request passes its PROTOCOL_TYPE to CProtocol and holds zero or
 * one field, which Marshal writes and UnMarshal reads back. The records SummonBossCfg,
 * SummonBossInvite and SummonBossRecomend write several fields in a fixed sequence. Clone on every
 * type round-trips through a new COctetsStream, so a copy holds exactly what Marshal writes. Clear
 * restores the constructor defaults so an instance can be reused. MarshalString builds a debug
 * text form that lists the fields in wire order.
 */
using System;
using OBBENOR;

public class PtcC2GReq_TakeStartSummonBossReward : CProtocol
{
	/// <summary>
	/// Type 1239 is passed to the base here. The mission id starts at 0, and Clear sets it back to
	/// 0.
	/// </summary>
	public PtcC2GReq_TakeStartSummonBossReward() : base(PROTOCOL_TYPE)
	{  
		m_qwMissionID = 0;
	}
	public const uint PROTOCOL_TYPE = 1239;
	public override String GetName(){return "PtcC2GReq_TakeStartSummonBossReward";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
		m_qwMissionID = 0;
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_TakeStartSummonBossReward();}
	/// <summary>
	/// Copies through the wire format: this object is marshalled into an empty stream, then
	/// unmarshalled into a blank object from CreateData. The result is a separate instance of the
	/// same class.
	/// </summary>
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		// Marshal and UnMarshal must handle fields in the same order. With one ulong field, the
		// whole payload is m_qwMissionID. The cast throws InvalidCastException if os is some other
		// IOctetsStream implementation.
		COctetsStream octets=(COctetsStream)os;
		octets.Marshal(m_qwMissionID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_qwMissionID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_TakeStartSummonBossReward{");
		csb.Marshal("m_qwMissionID = ");
		csb.Marshal(m_qwMissionID);
		csb.Marshal("}");
		return sb;
	}
	public ulong m_qwMissionID;
}
public class PtcC2GReq_TakeSummonBossExtraReward : CProtocol
{
	/// <summary>
	/// Nothing is set beyond the type code 1379, since this message has no fields.
	/// </summary>
	public PtcC2GReq_TakeSummonBossExtraReward() : base(PROTOCOL_TYPE)
	{  
	}
	public const uint PROTOCOL_TYPE = 1379;
	public override String GetName(){return "PtcC2GReq_TakeSummonBossExtraReward";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2GReq_TakeSummonBossExtraReward();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	/// <summary>
	/// No fields are written, so the message carries only its type 1379, and UnMarshal reads
	/// nothing, which keeps both sides aligned.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2GReq_TakeSummonBossExtraReward{");
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// A request with no fields and type 1259. Cloning it just yields a new empty instance, because the
/// round trip moves no data.
/// </summary>
public class PtcC2MReq_GetMyInvite : CProtocol
{
	public PtcC2MReq_GetMyInvite() : base(PROTOCOL_TYPE)
	{  
	}
	public const uint PROTOCOL_TYPE = 1259;
	public override String GetName(){return "PtcC2MReq_GetMyInvite";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2MReq_GetMyInvite();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2MReq_GetMyInvite{");
		csb.Marshal("}");
		return sb;
	}
}
/// <summary>
/// A request with no fields and type 1280, built the same way as the 1259 message.
/// </summary>
public class PtcC2MReq_GetSummonBossRecommend : CProtocol
{
	public PtcC2MReq_GetSummonBossRecommend() : base(PROTOCOL_TYPE)
	{  
	}
	public const uint PROTOCOL_TYPE = 1280;
	public override String GetName(){return "PtcC2MReq_GetSummonBossRecommend";}
	public override ushort GetProfileLevel(){return 0;}
	public override void Clear(){  
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2MReq_GetSummonBossRecommend();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2MReq_GetSummonBossRecommend{");
		csb.Marshal("}");
		return sb;
	}
}
public class PtcC2MReq_ReadSummonBossInvite : CProtocol
{
	public PtcC2MReq_ReadSummonBossInvite() : base(PROTOCOL_TYPE)
	{  
		m_qwMissionID = 0;
	}
	public const uint PROTOCOL_TYPE = 1269;
	public override String GetName(){return "PtcC2MReq_ReadSummonBossInvite";}
	/// <summary>
	/// The other requests in this file return 0; this one reports profile level 3.
	/// </summary>
	public override ushort GetProfileLevel(){return 3;}
	public override void Clear(){  
		m_qwMissionID = 0;
	}
	public override bool IsCanCache(){return true;}
	public override CData CreateData( ){ return new PtcC2MReq_ReadSummonBossInvite();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.Marshal(m_qwMissionID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_qwMissionID);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("PtcC2MReq_ReadSummonBossInvite{");
		csb.Marshal("m_qwMissionID = ");
		csb.Marshal(m_qwMissionID);
		csb.Marshal("}");
		return sb;
	}
	public ulong m_qwMissionID;
}
/// <summary>
/// A record with six fields. The wire order is map id, boss id, difficulty, cost item id, start exp
/// and enter exp. Marshal and UnMarshal must keep that order, or every later field is read from the
/// wrong position.
/// </summary>
public class SummonBossCfg : CData
{
	public SummonBossCfg()
	{  
		m_wMapID = 0;
		m_dwBossID = 0;
		// Difficulty defaults to ESBD_SIMPLE, and Clear resets it to the same member.
		m_eDifficulty = ESummonBossDifficulty.ESBD_SIMPLE;
		m_dwCostItemID = 0;
		m_dwStartMilitaryExp = 0;
		m_dwEnterMilitaryExp = 0;
	}
	public override void Clear(){  
		m_wMapID = 0;
		m_dwBossID = 0;
		m_eDifficulty = ESummonBossDifficulty.ESBD_SIMPLE;
		m_dwCostItemID = 0;
		m_dwStartMilitaryExp = 0;
		m_dwEnterMilitaryExp = 0;
	}
	public override CData CreateData( ){ return new SummonBossCfg();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.Marshal(m_wMapID);
		octets.Marshal(m_dwBossID);
		octets.Marshal(m_eDifficulty);
		octets.Marshal(m_dwCostItemID);
		octets.Marshal(m_dwStartMilitaryExp);
		octets.Marshal(m_dwEnterMilitaryExp);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_wMapID);
		octets.UnMarshal(ref m_dwBossID);
		// Difficulty is read back in the third position, matching where Marshal wrote it. Changing
		// its type or position shifts the three uint fields after it.
		octets.UnMarshal(ref m_eDifficulty);
		octets.UnMarshal(ref m_dwCostItemID);
		octets.UnMarshal(ref m_dwStartMilitaryExp);
		octets.UnMarshal(ref m_dwEnterMilitaryExp);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("SummonBossCfg{");
		csb.Marshal("m_wMapID = ");
		csb.Marshal(m_wMapID);
		csb.Marshal(", m_dwBossID = ");
		csb.Marshal(m_dwBossID);
		csb.Marshal(", m_eDifficulty = ");
		// ToString gives the enum member's name, for example ESBD_SIMPLE for a default instance,
		// rather than its numeric value.
		csb.Marshal(m_eDifficulty.ToString());
		csb.Marshal(", m_dwCostItemID = ");
		csb.Marshal(m_dwCostItemID);
		csb.Marshal(", m_dwStartMilitaryExp = ");
		csb.Marshal(m_dwStartMilitaryExp);
		csb.Marshal(", m_dwEnterMilitaryExp = ");
		csb.Marshal(m_dwEnterMilitaryExp);
		csb.Marshal("}");
		return sb;
	}
	// BOSS图ID
	public ushort m_wMapID;
	// BOSSID
	public uint m_dwBossID;
	// 难度
	public ESummonBossDifficulty m_eDifficulty;
	// 消耗道具
	public uint m_dwCostItemID;
	// 开启战功
	public uint m_dwStartMilitaryExp;
	// 进入战功
	public uint m_dwEnterMilitaryExp;
}
/// <summary>
/// An invite record with a start time and a read flag. A new or cleared instance is unread with a
/// start time of 0. On the wire the time comes first, then the flag.
/// </summary>
public class SummonBossInvite : CData
{
	public SummonBossInvite()
	{  
		m_dwStartTime = 0;
		m_bIsRead = false;
	}
	public override void Clear(){  
		m_dwStartTime = 0;
		m_bIsRead = false;
	}
	public override CData CreateData( ){ return new SummonBossInvite();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.Marshal(m_dwStartTime);
		octets.Marshal(m_bIsRead);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_dwStartTime);
		octets.UnMarshal(ref m_bIsRead);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("SummonBossInvite{");
		csb.Marshal("m_dwStartTime = ");
		csb.Marshal(m_dwStartTime);
		csb.Marshal(", m_bIsRead = ");
		csb.Marshal(m_bIsRead);
		csb.Marshal("}");
		return sb;
	}
	// 发起时间
	public uint m_dwStartTime;
	// 是否已读
	public bool m_bIsRead;
}
/// <summary>
/// A player summary record. Both the constructor and Clear set the name to an empty string rather
/// than null, alongside zeroed numeric fields.
/// </summary>
public class SummonBossRecomend : CData
{
	public SummonBossRecomend()
	{  
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_wLevel = 0;
		m_wVipLevel = 0;
		m_dwHeadImageID = 0;
		m_dwLastLogoutTime = 0;
	}
	public override void Clear(){  
		m_qwAccountID = 0;
		m_strAccountName = "";
		m_wLevel = 0;
		m_wVipLevel = 0;
		m_dwHeadImageID = 0;
		m_dwLastLogoutTime = 0;
	}
	public override CData CreateData( ){ return new SummonBossRecomend();}
	public override CData Clone(){
		COctetsStream os=new COctetsStream();
		CData data=CreateData();
		os.Marshal((CData)this);
		os.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		// Six fields in this order: account id, name, level, VIP level, head image id, last logout
		// time. UnMarshal reads them back in exactly this sequence, so a new field must go in the
		// same position in both methods and in MarshalString.
		octets.Marshal(m_qwAccountID);
		octets.Marshal(m_strAccountName);
		octets.Marshal(m_wLevel);
		octets.Marshal(m_wVipLevel);
		octets.Marshal(m_dwHeadImageID);
		octets.Marshal(m_dwLastLogoutTime);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os){
		COctetsStream octets=(COctetsStream)os;
		octets.UnMarshal(ref m_qwAccountID);
		octets.UnMarshal(ref m_strAccountName);
		octets.UnMarshal(ref m_wLevel);
		octets.UnMarshal(ref m_wVipLevel);
		octets.UnMarshal(ref m_dwHeadImageID);
		octets.UnMarshal(ref m_dwLastLogoutTime);
		return os;
	}
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder csb=(CStringBuilder)sb;
		csb.Marshal("SummonBossRecomend{");
		csb.Marshal("m_qwAccountID = ");
		csb.Marshal(m_qwAccountID);
		csb.Marshal(", m_strAccountName = ");
		csb.Marshal(m_strAccountName);
		csb.Marshal(", m_wLevel = ");
		csb.Marshal(m_wLevel);
		csb.Marshal(", m_wVipLevel = ");
		csb.Marshal(m_wVipLevel);
		csb.Marshal(", m_dwHeadImageID = ");
		csb.Marshal(m_dwHeadImageID);
		csb.Marshal(", m_dwLastLogoutTime = ");
		csb.Marshal(m_dwLastLogoutTime);
		csb.Marshal("}");
		return sb;
	}
	// 账号ID
	public ulong m_qwAccountID;
	// 昵称
	public string m_strAccountName;
	// 等级
	public ushort m_wLevel;
	// VIP等级
	public ushort m_wVipLevel;
	// 头像ID
	public uint m_dwHeadImageID;
	// 最后下线时间
	public uint m_dwLastLogoutTime;
}

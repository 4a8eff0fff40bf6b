/*
 * Handles the server notice that a guild boss has started. UnMarshal reads the account name, the
 * start time and the duration, in the same order Marshal writes them. Process copies the two times
 * into the guild data held by GuildProcessor, reloads that data through LoadMyGuild, and then
 * turns on the boss-open notify flag. IsCanCache returns true, and Clone copies through a stream
 * round trip.
 */
using OBBENOR;
using System;
using GameCore;
public class PtcM2CNtf_StartGuildBoss : CProtocol
{
    /*
     * 开启工会BOSS
     */
    public const uint PROTOCOL_TYPE = 919;

    public string m_strAccountName; // 账号名
    public uint m_dwStartTime; // 开始时间
    public uint m_dwLastTime; // 持续时间

    //args: pNetworkCallBack: the callback interface of network logic layer.
    //      dwTcpLinkID:      the tcp link ID through which this msg arrives.
    public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        CCore oCore = (CCore)pNetworkCallBack;
	    // The same guild data object is updated and then passed back to LoadMyGuild, so both new
	    // times are in place before the reload. The notify flag is set only after that.
	    var guildData = oCore.GuildProcessor.GetGuildData();
	    guildData.m_dwGuildBossStartTime = m_dwStartTime;
        guildData.m_dwGuildBossLastTime = m_dwLastTime;
	    oCore.GuildProcessor.LoadMyGuild(guildData);
        oCore.GuildProcessor.SetNotifyGuildBossOpen(true);
	}

	public PtcM2CNtf_StartGuildBoss() : base(PROTOCOL_TYPE)
	{
        // The constructor and Clear set the same defaults: an empty name and both times at 0.
        m_strAccountName = "";
        m_dwStartTime = 0;
        m_dwLastTime = 0;
	}
	
	public override String GetName()
	{
		return "PtcM2CNtf_StartGuildBoss";
	}

    public override ushort GetProfileLevel()
    {
        return 0;
    }

	public override void Clear()
	{
        m_strAccountName = "";
        m_dwStartTime = 0;
        m_dwLastTime = 0;
	}

    public override bool IsCanCache()
    {
        return true;
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_StartGuildBoss();
	}
	
	public override CData Clone()
	{
		// Marshal writes this instance into a fresh stream, and UnMarshal reads it back into the
		// new instance, so the two calls must stay in this order.
		COctetsStream _os_ = new COctetsStream();
		CData _clone_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_clone_);
		return _clone_;
	}

	//typeof(char[64]*,class)
	//typeof(unsigned int,Uint)
	//typeof(unsigned int,Uint)
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// This field order is the wire order, and UnMarshal must keep it exactly: name, start
		// time, then duration.
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(m_strAccountName);
		_os_.Marshal(m_dwStartTime);
		_os_.Marshal(m_dwLastTime);
		return os;
	}
	
	//typeof(char[64]*,class)
	//typeof(unsigned int,Uint)
	//typeof(unsigned int,Uint)
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref m_strAccountName);
		_os_.UnMarshal(ref m_dwStartTime);
		_os_.UnMarshal(ref m_dwLastTime);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder) sb;
		_sb_.Marshal("PtcM2CNtf_StartGuildBoss{");
		_sb_.Marshal("m_strAccountName = ").Marshal(m_strAccountName);
		_sb_.Marshal(", m_dwStartTime = ").Marshal(m_dwStartTime);
		_sb_.Marshal(", m_dwLastTime = ").Marshal(m_dwLastTime);
		_sb_.Marshal("}");
		return sb;
	}
}

/*
 * Message that carries one battle drop record, m_oDropInfo, from the server. The constructor
 * allocates the record so that Clear and UnMarshal can work on it in place. Marshal and UnMarshal
 * each pass that single object through the stream. Clone copies the message by writing it to a new
 * stream and reading it back into a fresh instance.
 */
using OBBENOR;
using System;
using GameCore;
public class PtcG2CNtf_TakeGuildBossReward : CProtocol
{
    /*
     * 工会战斗奖励
     */
    public const uint PROTOCOL_TYPE = 757;

    /// <summary>
    /// Set in the constructor and never reassigned here. Clear resets its contents rather than
    /// replacing the object.
    /// </summary>
    public BattleDropInfo m_oDropInfo; // 掉落信息

    //args: pNetworkCallBack: the callback interface of network logic layer.
    //      dwTcpLinkID:      the tcp link ID through which this msg arrives.
    public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        //Add your logic here.
	    CCore oCore = (CCore)pNetworkCallBack;
	}

	public PtcG2CNtf_TakeGuildBossReward() : base(PROTOCOL_TYPE)
	{
		m_oDropInfo = new BattleDropInfo();
	}
	
	public override String GetName()
	{
		return "PtcG2CNtf_TakeGuildBossReward";
	}

    public override ushort GetProfileLevel()
    {
        return 0;
    }

	public override void Clear()
	{
		m_oDropInfo.Clear();
	}
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_TakeGuildBossReward();
	}
	
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		// The clone is read back from what this instance writes into the same stream, so the
		// Marshal call has to precede UnMarshal.
		CData _clone_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_clone_);
		return _clone_;
	}

	//typeof(BattleDropInfo,class)
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(m_oDropInfo);
		return os;
	}
	
	//typeof(BattleDropInfo,class)
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(m_oDropInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder) sb;
		_sb_.Marshal("PtcG2CNtf_TakeGuildBossReward{");
		_sb_.Marshal("m_oDropInfo = ").Marshal(m_oDropInfo);
		_sb_.Marshal("}");
		return sb;
	}
}

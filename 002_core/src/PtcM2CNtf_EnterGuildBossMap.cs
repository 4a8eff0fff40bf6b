/*
 * Message that carries one result code, m_eResult, from the server. The constructor and Clear both
 * set it to ECRC_SUCCESS, so an instance that has not been read from a stream reports success.
 * IsCanCache returns true. Clone copies the message by writing it to a new stream and reading it
 * back into an instance from CreateData.
 */
using OBBENOR;
using System;
using GameCore;
public class PtcM2CNtf_EnterGuildBossMap : CProtocol
{
    /*
     * 进入工会BOSS地图
     */
    public const uint PROTOCOL_TYPE = 739;

    /// <summary>
    /// UnMarshal reads it by reference into this field, and Marshal writes it directly.
    /// MarshalString prints its enum name through ToString.
    /// </summary>
    public ECliRetCode m_eResult; // 01结果码

    //args: pNetworkCallBack: the callback interface of network logic layer.
    //      dwTcpLinkID:      the tcp link ID through which this msg arrives.
    public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        //Add your logic here.
	    CCore oCore = (CCore)pNetworkCallBack;
	}

	public PtcM2CNtf_EnterGuildBossMap() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}
	
	public override String GetName()
	{
		return "PtcM2CNtf_EnterGuildBossMap";
	}

    public override ushort GetProfileLevel()
    {
        return 0;
    }

	public override void Clear()
	{
		// Matches the constructor default, so a cleared instance looks the same as a new one.
		m_eResult = ECliRetCode.ECRC_SUCCESS;
	}

    public override bool IsCanCache()
    {
        return true;
    }

	public override CData CreateData()
	{
		return new PtcM2CNtf_EnterGuildBossMap();
	}
	
	public override CData Clone()
	{
		COctetsStream _os_ = new COctetsStream();
		CData _clone_ = CreateData();
		_os_.Marshal(this);
		_os_.UnMarshal(_clone_);
		return _clone_;
	}

	//typeof(ECliRetCode,Int)
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.Marshal(m_eResult);
		return os;
	}
	
	//typeof(ECliRetCode,Int)
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream) os;
		_os_.UnMarshal(ref m_eResult);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder _sb_ = (CStringBuilder) sb;
		_sb_.Marshal("PtcM2CNtf_EnterGuildBossMap{");
		// The debug text shows the enum member's name rather than its numeric value.
		_sb_.Marshal("m_eResult = ").Marshal(m_eResult.ToString());
		_sb_.Marshal("}");
		return sb;
	}
}

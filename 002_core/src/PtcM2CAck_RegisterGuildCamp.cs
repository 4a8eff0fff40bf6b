/*
 * Server reply to a guild camp registration: a result code and the camp assigned to the guild.
 * Process takes no action on received data. The two fields are written, read and printed in the
 * same order, result first, and the constructor and Clear both set ECRC_SUCCESS and ECC_INVALID.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcM2CAck_RegisterGuildCamp : CProtocol
{
    /// <summary>
    /// Type code given to the base constructor for this reply class.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1484u;

    // 处理协议
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pkCore = pNetworkCallBack as CCore;
    }

    /// <summary>
    /// Defaults to ECRC_SUCCESS, so a cleared instance looks successful until UnMarshal fills in
    /// the real result.
    /// </summary>
    public ECliRetCode m_eResult;
    /// <summary>
    /// ECC_INVALID until a reply is read, so a fresh instance names no camp.
    /// </summary>
    public ECellCamp m_eGuildCamp;
    
	

    /**
     * 构造函数
     */
    public PtcM2CAck_RegisterGuildCamp()
        : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_eGuildCamp = ECellCamp.ECC_INVALID;
        
	}

    /**
     * 获取协议名称
     * @return 协议名称
     */
    public override string GetName()
    {
        return "PtcM2CAck_RegisterGuildCamp";
    }

    /**
     * 获取协议分类
     * @return 协议分类
     */
    public override ushort GetProfileLevel()
    {
        return (ushort)(0);
    }

    // 清除成员
    public override void Clear()
    {
        this.m_eResult = ECliRetCode.ECRC_SUCCESS;
        this.m_eGuildCamp = ECellCamp.ECC_INVALID;
        
	}

    // 是否可以缓存
    public override Boolean IsCanCache()
    {
        return true;
	}

    public override CData CreateData()
    {
        return new PtcM2CAck_RegisterGuildCamp();
    }

    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData cStub = CreateData();
        os.Marshal(this);
        os.UnMarshal(cStub);
        return cStub;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        // Result first, then camp; UnMarshal must keep this order or the two enum values would be
        // read into the wrong fields.
        _os_.Marshal(m_eResult);
		_os_.Marshal(m_eGuildCamp);
		
        return _os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_eResult);
		_os_.UnMarshal(ref m_eGuildCamp);
		 
        return _os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        _os_.Marshal("PtcM2CAck_RegisterGuildCamp{");

        _os_.Marshal("m_eResult = ");
        // Enum names are printed, for example "PtcM2CAck_RegisterGuildCamp{m_eResult =
        // ECRC_SUCCESS, m_eGuildCamp = ECC_INVALID}" for a new instance.
        _os_.Marshal(m_eResult.ToString());

        _os_.Marshal(", m_eGuildCamp = ");
        _os_.Marshal(m_eGuildCamp.ToString());
		
        _os_.Marshal("}");

        return sb;
    }
}

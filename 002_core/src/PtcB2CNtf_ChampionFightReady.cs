/*
 * Notification with an empty body: Marshal and UnMarshal write and read nothing, Clear has nothing
 * to reset, and Process takes no action on received data. Clone still goes through the stream
 * round trip, which for an empty body gives an instance equal to a new one.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcB2CNtf_ChampionFightReady : CProtocol
{
    /// <summary>
    /// Type code given to the base constructor for this message class.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1368u;

    // 处理协议
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pkCore = pNetworkCallBack as CCore;
	}

    
    
	

    /**
     * 构造函数
     */
    public PtcB2CNtf_ChampionFightReady()
        : base(PROTOCOL_TYPE)
    {
        
        
	}

    /**
     * 获取协议名称
     * @return 协议名称
     */
    public override string GetName()
    {
        return "PtcB2CNtf_ChampionFightReady";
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
        
        
	}

    // 是否可以缓存
    public override Boolean IsCanCache()
    {
        return true;
	}

    public override CData CreateData()
    {
        return new PtcB2CNtf_ChampionFightReady();
    }

    public override CData Clone()
    {
        // Because Marshal writes nothing, the stream stays empty and UnMarshal leaves the new stub
        // as constructed.
        COctetsStream os = new COctetsStream();
        CData cStub = CreateData();
        os.Marshal(this);
        os.UnMarshal(cStub);
        return cStub;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The body is empty; any field added later has to be written here, read back in the same
        // order in UnMarshal, and reset in Clear.
        COctetsStream _os_ = (COctetsStream)os;
		
        return _os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
		 
        return _os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        // The text form is just the name in braces, "PtcB2CNtf_ChampionFightReady{}".
        _os_.Marshal("PtcB2CNtf_ChampionFightReady{");

		
        _os_.Marshal("}");

        return sb;
    }
}

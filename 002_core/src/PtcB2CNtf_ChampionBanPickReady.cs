/*
 * Carries one server timestamp from server to client and, when processed, passes that value to
 * online1v1Processor.SetChampionBanPickReady. Marshal and UnMarshal handle the single uint field
 * at the same position. Clone copies an instance by writing it into a fresh stream and reading it
 * back into a new object from CreateData.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcB2CNtf_ChampionBanPickReady : CProtocol
{
    /// <summary>
    /// Type code given to the base constructor; 1370 is the value that identifies this message
    /// class.
    /// </summary>
    public const uint PROTOCOL_TYPE = 1370u;

    // 处理协议
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pkCore = pNetworkCallBack as CCore;

        // Only the timestamp value is forwarded, not the message object, so the processor keeps
        // nothing that Clear could later reset.
        online1v1Processor.SetChampionBanPickReady(m_dwServerTime);
	}

    public uint m_dwServerTime;
    
	

    /**
     * 构造函数
     */
    public PtcB2CNtf_ChampionBanPickReady()
        : base(PROTOCOL_TYPE)
    {
        m_dwServerTime = 0;
        
	}

    /**
     * 获取协议名称
     * @return 协议名称
     */
    public override string GetName()
    {
        return "PtcB2CNtf_ChampionBanPickReady";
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
        this.m_dwServerTime = 0;
        
	}

    // 是否可以缓存
    public override Boolean IsCanCache()
    {
        return true;
	}

    public override CData CreateData()
    {
        return new PtcB2CNtf_ChampionBanPickReady();
    }

    public override CData Clone()
    {
        // Round-trip copy: this object is marshalled into an empty stream and unmarshalled into a
        // new instance, so the clone holds exactly what Marshal writes.
        COctetsStream os = new COctetsStream();
        CData cStub = CreateData();
        os.Marshal(this);
        os.UnMarshal(cStub);
        return cStub;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwServerTime);
		
        return _os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        // Reads must follow the write order in Marshal; with one field that is just the timestamp.
        _os_.UnMarshal(ref m_dwServerTime);
		 
        return _os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        _os_.Marshal("PtcB2CNtf_ChampionBanPickReady{");

        _os_.Marshal("m_dwServerTime = ");
		_os_.Marshal(m_dwServerTime);
		
        _os_.Marshal("}");

        return sb;
    }
}

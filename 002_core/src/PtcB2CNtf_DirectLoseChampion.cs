/*
 * Server-to-client notice holding a server time, a match count, the current match number and an
 * opponent name; when processed, the whole object is handed to
 * online1v1Processor.SetDirectLoseChampion. Marshal, UnMarshal and MarshalString all visit the
 * four fields in the same order: time, match count, current match, opponent name. The constructor
 * and Clear both reset them to zero and an empty string, so a cleared instance matches a new one.
 */
using System;
using GameCore;
using OBBENOR;

public class PtcB2CNtf_DirectLoseChampion : CProtocol
{
    public const uint PROTOCOL_TYPE = 1403u;

    // 处理协议
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pkCore = pNetworkCallBack as CCore;

        // The object itself is passed, so the processor reads all four fields from it rather than
        // receiving single values.
        online1v1Processor.SetDirectLoseChampion(this);
	}

    public uint m_dwServerTime;
    public uint m_dwMatchCount;
    public uint m_dwCurrentMatch;
    /// <summary>
    /// Starts as an empty string, not null, in both the constructor and Clear, so Marshal gets a
    /// string unless a caller assigns null.
    /// </summary>
    public string m_strOpponentName;
    
	

    /**
     * 构造函数
     */
    public PtcB2CNtf_DirectLoseChampion()
        : base(PROTOCOL_TYPE)
    {
        m_dwServerTime = 0;
        m_dwMatchCount = 0;
        m_dwCurrentMatch = 0;
        m_strOpponentName = "";
        
	}

    /**
     * 获取协议名称
     * @return 协议名称
     */
    public override string GetName()
    {
        return "PtcB2CNtf_DirectLoseChampion";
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
        this.m_dwMatchCount = 0;
        this.m_dwCurrentMatch = 0;
        this.m_strOpponentName = "";
        
	}

    // 是否可以缓存
    public override Boolean IsCanCache()
    {
        return true;
	}

    public override CData CreateData()
    {
        return new PtcB2CNtf_DirectLoseChampion();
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
        _os_.Marshal(m_dwServerTime);
		_os_.Marshal(m_dwMatchCount);
		_os_.Marshal(m_dwCurrentMatch);
		_os_.Marshal(m_strOpponentName);
		
        return _os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        // Reads must match the write order in Marshal exactly; the first three fields share the
        // uint type, so swapping two of them would just exchange their values with no error.
        _os_.UnMarshal(ref m_dwServerTime);
		_os_.UnMarshal(ref m_dwMatchCount);
		_os_.UnMarshal(ref m_dwCurrentMatch);
		_os_.UnMarshal(ref m_strOpponentName);
		 
        return _os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        _os_.Marshal("PtcB2CNtf_DirectLoseChampion{");

        // For a new instance this yields "PtcB2CNtf_DirectLoseChampion{m_dwServerTime = 0,
        // m_dwMatchCount = 0, m_dwCurrentMatch = 0, m_strOpponentName = }".
        _os_.Marshal("m_dwServerTime = ");
		_os_.Marshal(m_dwServerTime);

        _os_.Marshal(", m_dwMatchCount = ");
		_os_.Marshal(m_dwMatchCount);

        _os_.Marshal(", m_dwCurrentMatch = ");
		_os_.Marshal(m_dwCurrentMatch);

        _os_.Marshal(", m_strOpponentName = ");
		_os_.Marshal(m_strOpponentName);
		
        _os_.Marshal("}");

        return sb;
    }
}

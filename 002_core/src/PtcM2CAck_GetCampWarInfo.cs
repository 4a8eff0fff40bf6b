/*
 * Server reply with the camp war state: a result code, a map of cell data keyed by ushort, red and
 * blue scores, the winner and own camp, a week count, three flags and a weekday. Process takes no
 * action on received data. Marshal, UnMarshal and MarshalString walk the eleven fields in one
 * fixed order, with the map second. The map is built once in the constructor and emptied in place
 * by Clear, so the same dictionary object lives as long as the message.
 */
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

public class PtcM2CAck_GetCampWarInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 1489u;

    // 处理协议
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore pkCore = pNetworkCallBack as CCore;
    }

    /// <summary>
    /// Defaults to ECRC_SUCCESS, so a new or cleared instance reads as success until UnMarshal
    /// overwrites it.
    /// </summary>
    public ECliRetCode m_eResult;
    /// <summary>
    /// SortedDictionary keeps its keys in ascending ushort order, so anything that walks it, such
    /// as Marshal, sees the cells sorted by key whatever order they were added in.
    /// </summary>
    public SortedDictionary<ushort, CellData> m_oCellInfo;
    public uint m_dwRedScore;
    public uint m_dwBlueScore;
    public ECellCamp m_eWinnerCamp;
    public ECellCamp m_eSelfCamp;
    public ushort m_wWeeks;
    public Boolean m_bTakeReward;
    public Boolean m_bFirstOpen;
    public Boolean m_bAutoRegister;
    public ushort m_wWeekDay;
    
	

    /**
     * 构造函数
     */
    public PtcM2CAck_GetCampWarInfo()
        : base(PROTOCOL_TYPE)
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Created here so that Clear, Marshal and UnMarshal can use the map without a null check.
        m_oCellInfo = new SortedDictionary<ushort, CellData>();
        m_dwRedScore = 0;
        m_dwBlueScore = 0;
        // Both camps start at ECC_INVALID, which stands until a reply sets them.
        m_eWinnerCamp = ECellCamp.ECC_INVALID;
        m_eSelfCamp = ECellCamp.ECC_INVALID;
        m_wWeeks = 0;
        m_bTakeReward = false;
        m_bFirstOpen = false;
        m_bAutoRegister = false;
        m_wWeekDay = 0;
        
	}

    /**
     * 获取协议名称
     * @return 协议名称
     */
    public override string GetName()
    {
        return "PtcM2CAck_GetCampWarInfo";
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
        // Empties the existing dictionary instead of replacing it, so any code holding a reference
        // to m_oCellInfo sees it cleared.
        this.m_oCellInfo.Clear();
        this.m_dwRedScore = 0;
        this.m_dwBlueScore = 0;
        this.m_eWinnerCamp = ECellCamp.ECC_INVALID;
        this.m_eSelfCamp = ECellCamp.ECC_INVALID;
        this.m_wWeeks = 0;
        this.m_bTakeReward = false;
        this.m_bFirstOpen = false;
        this.m_bAutoRegister = false;
        this.m_wWeekDay = 0;
        
	}

    public override CData CreateData()
    {
        return new PtcM2CAck_GetCampWarInfo();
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
        _os_.Marshal(m_eResult);
		// The map goes second in the stream, between the result code and the red score, and
		// UnMarshal reads it at the same point.
		_os_.Marshal(m_oCellInfo);
		_os_.Marshal(m_dwRedScore);
		_os_.Marshal(m_dwBlueScore);
		_os_.Marshal(m_eWinnerCamp);
		_os_.Marshal(m_eSelfCamp);
		_os_.Marshal(m_wWeeks);
		_os_.Marshal(m_bTakeReward);
		_os_.Marshal(m_bFirstOpen);
		_os_.Marshal(m_bAutoRegister);
		_os_.Marshal(m_wWeekDay);
		
        return _os_;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_eResult);
		// Passed without ref, so the stream fills the existing dictionary object; after Clone, the
		// copy's dictionary is the new one built by CreateData's constructor, not this instance's.
		_os_.UnMarshal(m_oCellInfo);
		_os_.UnMarshal(ref m_dwRedScore);
		_os_.UnMarshal(ref m_dwBlueScore);
		_os_.UnMarshal(ref m_eWinnerCamp);
		_os_.UnMarshal(ref m_eSelfCamp);
		_os_.UnMarshal(ref m_wWeeks);
		_os_.UnMarshal(ref m_bTakeReward);
		_os_.UnMarshal(ref m_bFirstOpen);
		_os_.UnMarshal(ref m_bAutoRegister);
		_os_.UnMarshal(ref m_wWeekDay);
		 
        return _os_;
    }
    public override IStringBuilder MarshalString(IStringBuilder sb)
    {
        CStringBuilder _os_ = (CStringBuilder)sb;
        _os_.Marshal("PtcM2CAck_GetCampWarInfo{");

        _os_.Marshal("m_eResult = ");
        // Enums are written through ToString, so names appear instead of numbers; a new instance
        // shows "m_eResult = ECRC_SUCCESS" and "m_eWinnerCamp = ECC_INVALID".
        _os_.Marshal(m_eResult.ToString());

        _os_.Marshal(", m_oCellInfo = ");
		_os_.Marshal(m_oCellInfo);

        _os_.Marshal(", m_dwRedScore = ");
		_os_.Marshal(m_dwRedScore);

        _os_.Marshal(", m_dwBlueScore = ");
		_os_.Marshal(m_dwBlueScore);

        _os_.Marshal(", m_eWinnerCamp = ");
        _os_.Marshal(m_eWinnerCamp.ToString());

        _os_.Marshal(", m_eSelfCamp = ");
        _os_.Marshal(m_eSelfCamp.ToString());

        _os_.Marshal(", m_wWeeks = ");
		_os_.Marshal(m_wWeeks);

        _os_.Marshal(", m_bTakeReward = ");
		_os_.Marshal(m_bTakeReward);

        _os_.Marshal(", m_bFirstOpen = ");
		_os_.Marshal(m_bFirstOpen);

        _os_.Marshal(", m_bAutoRegister = ");
		_os_.Marshal(m_bAutoRegister);

        _os_.Marshal(", m_wWeekDay = ");
		_os_.Marshal(m_wWeekDay);
		
        _os_.Marshal("}");

        return sb;
    }
}

/*
 * Applies a server notice that a cooldown has started on a unit. Process finds the unit by
 * m_dwUnitID through the unit factory and calls StartCoolDown on its CoolDownList with the
 * cooldown ID, total time and time left. It returns early when the unit factory is null, and a
 * missing unit means nothing happens. The four integer fields travel in declaration order, and
 * Clone copies the packet by marshalling it into a fresh stream and reading it back.
 */
using System;
using core.skill;
using core.unit;
using GameCore;
using UINT8 = System.Byte;
using UINT32 = System.UInt32;
using UINT16 = System.UInt16;
using INT32 = System.Int32;
using UInt64 = System.UInt64;
using BOOL = System.Boolean;
using WORD = System.UInt16;
using DWORD = System.UInt32;
using FLOAT = System.Single;
using TCHAR = System.Char;
using CHAR = System.Char;
using WCHAR = System.Char;
using R3DFLOAT = System.Single;
using REALM_SIZE_T = System.Int32;
using XRSIZE_T = System.Int32;
using BYTE = System.Byte;
using UINT = System.UInt32;
using NidType = System.UInt32;
using TerrIDType = System.UInt32;
using ULONG = System.UInt32;
using LONG = System.Int32;
using __int64 = System.Int64;
using Int64 = System.Int64;
using __TCHAR = System.Char;
using UCHAR = System.Char;
using INT16 = System.Int16;
using UInt = System.UInt32;
using OBBENOR;

public class PtcG2CNtf_CoolDownStarted : CProtocol
{
    /// <summary>
    /// Zeroes the unit ID, cooldown ID, total time and time left; Clear resets to the same values.
    /// </summary>
    public PtcG2CNtf_CoolDownStarted() : base(1138)
    {
        m_dwUnitID = 0;
        m_nCoolDownID = 0;
        m_nTotalTime = 0;
        m_nLeftTime = 0;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // A cast to CCore; any other callback type throws InvalidCastException.
        CCore pxCore = (CCore)pNetworkCallBack; 

        // 内存都释放了
        if (pxCore.UnitFactory == null)
            return;

        // The unit has to exist in the factory already, or the start is dropped without any error.
        CUnit pxUnit = pxCore.UnitFactory.GetUnit(m_dwUnitID);

        if (pxUnit != null)
        {
            CoolDownList pxCoolDownList = (pxUnit.GetComponent(EUnitComponentType.CoolDownList) 
                as CoolDownList);
            // The time left is passed apart from the total, so a cooldown can start already partly
            // elapsed. Units without the component are skipped.
            if (pxCoolDownList != null)
                pxCoolDownList.StartCoolDown(m_nCoolDownID, m_nTotalTime, m_nLeftTime);
        }
    }

    public override string GetName(){ return "PtcG2CNtf_CoolDownStarted"; } 

    public override ushort GetProfileLevel(){ return 3; } 

    public override void Clear()
    {
        m_dwUnitID = 0;
        m_nCoolDownID = 0;
        m_nTotalTime = 0;
        m_nLeftTime = 0;
    }

    /// <summary>
    /// Caching is allowed; Clear zeroes every field so a reused instance begins clean.
    /// </summary>
    public override bool IsCanCache(){ return true ; } 

    public override CData CreateData(){ return new PtcG2CNtf_CoolDownStarted(); } 

    public override CData Clone(){
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData() ;
        _os_.Marshal(this);
        _os_.UnMarshal(ret);
        return ret ;
    }

    /// <summary>
    /// Wire order is unit ID, cooldown ID, total time, time left. UnMarshal mirrors it field for
    /// field, and the two must change together.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwUnitID);
        _os_.Marshal(m_nCoolDownID);
        _os_.Marshal(m_nTotalTime);
        _os_.Marshal(m_nLeftTime);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwUnitID);
        _os_.UnMarshal(ref m_nCoolDownID);
        _os_.UnMarshal(ref m_nTotalTime);
        _os_.UnMarshal(ref m_nLeftTime);

        return os;
    }

    /// <summary>
    /// Formats every field as name = value pairs in wire order.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb){
        CStringBuilder ossb = (CStringBuilder)sb;
        ossb.Marshal("PtcG2CNtf_CoolDownStarted{");

        ossb.Marshal("m_dwUnitID = ");
        ossb.Marshal(m_dwUnitID);
        ossb.Marshal(", ");
        ossb.Marshal("m_nCoolDownID = ");
        ossb.Marshal(m_nCoolDownID);
        ossb.Marshal(", ");
        ossb.Marshal("m_nTotalTime = ");
        ossb.Marshal(m_nTotalTime);
        ossb.Marshal(", ");
        ossb.Marshal("m_nLeftTime = ");
        ossb.Marshal(m_nLeftTime);

        ossb.Marshal("}");
        return sb;
    }

    public const UInt32 PROTOCOL_TYPE = 1138;

    public UInt32 m_dwUnitID;
    public Int32 m_nCoolDownID;
    public Int32 m_nTotalTime;
    public Int32 m_nLeftTime;
};

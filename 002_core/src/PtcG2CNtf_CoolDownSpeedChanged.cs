/*
 * Applies a server change to the running speed of one cooldown. Process finds the unit by
 * m_dwUnitID through the unit factory and passes the cooldown ID, the speed and the undo flag to
 * SpeedCoolDown on its CoolDownList component. It returns early when the unit factory is null, and
 * a unit that is not found ends the call. Fields travel in declaration order with the bool last,
 * and Clone copies through Marshal and UnMarshal.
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

public class PtcG2CNtf_CoolDownSpeedChanged : CProtocol
{
    /// <summary>
    /// Starts with speed 0 and m_bUndo false, the same state Clear restores.
    /// </summary>
    public PtcG2CNtf_CoolDownSpeedChanged() : base(1139)
    {
        m_dwUnitID = 0;
        m_nCoolDownID = 0;
        m_fSpeed = 0;
        m_bUndo = false;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // A cast to CCore; any other callback type throws InvalidCastException.
        CCore pxCore = (CCore)pNetworkCallBack; 

        // 内存都释放了
        if (pxCore.UnitFactory == null)
            return;

        // A unit ID the factory does not know yields null, and the change is then ignored.
        CUnit pxUnit = pxCore.UnitFactory.GetUnit(m_dwUnitID);
        if (pxUnit != null)
        {
            CoolDownList pxCoolDownList = (pxUnit.GetComponent(EUnitComponentType.CoolDownList) 
                as CoolDownList);
            // The speed and undo flag go to SpeedCoolDown as a pair. Units without the component
            // are skipped.
            if (pxCoolDownList != null)
                pxCoolDownList.SpeedCoolDown(m_nCoolDownID, m_fSpeed, m_bUndo);
        }
    }

    public override string GetName(){ return "PtcG2CNtf_CoolDownSpeedChanged"; } 

    public override ushort GetProfileLevel(){ return 3; } 

    public override void Clear()
    {
        m_dwUnitID = 0;
        m_nCoolDownID = 0;
        m_fSpeed = 0;
        m_bUndo = false;
    }

    /// <summary>
    /// Caching is allowed; Clear resets all four fields, including the undo flag.
    /// </summary>
    public override bool IsCanCache(){ return true ; } 

    public override CData CreateData(){ return new PtcG2CNtf_CoolDownSpeedChanged(); } 

    public override CData Clone(){
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData() ;
        _os_.Marshal(this);
        _os_.UnMarshal(ret);
        return ret ;
    }

    /// <summary>
    /// Wire order is unit ID, cooldown ID, speed, undo flag. UnMarshal reads in this same order, so
    /// adding a field means changing both methods together.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwUnitID);
        _os_.Marshal(m_nCoolDownID);
        _os_.Marshal(m_fSpeed);
        _os_.Marshal(m_bUndo);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwUnitID);
        _os_.UnMarshal(ref m_nCoolDownID);
        _os_.UnMarshal(ref m_fSpeed);
        _os_.UnMarshal(ref m_bUndo);

        return os;
    }

    /// <summary>
    /// Formats every field, the bool included, as name = value pairs in wire order.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb){
        CStringBuilder ossb = (CStringBuilder)sb;
        ossb.Marshal("PtcG2CNtf_CoolDownSpeedChanged{");

        ossb.Marshal("m_dwUnitID = ");
        ossb.Marshal(m_dwUnitID);
        ossb.Marshal(", ");
        ossb.Marshal("m_nCoolDownID = ");
        ossb.Marshal(m_nCoolDownID);
        ossb.Marshal(", ");
        ossb.Marshal("m_fSpeed = ");
        ossb.Marshal(m_fSpeed);
        ossb.Marshal(", ");
        ossb.Marshal("m_bUndo = ");
        ossb.Marshal(m_bUndo);

        ossb.Marshal("}");
        return sb;
    }

    public const UInt32 PROTOCOL_TYPE = 1139;

    public UInt32 m_dwUnitID;
    public Int32 m_nCoolDownID;
    public float m_fSpeed;
    /// <summary>
    /// Passed to SpeedCoolDown together with m_fSpeed; it is false after construction and after
    /// Clear.
    /// </summary>
    public bool m_bUndo;
};

/*
 * Applies a server notice that SP was consumed for a skill. Process finds the unit by m_dwUnitID
 * through the unit factory and calls ConsumeSP with m_wSkillID on the unit's LearnedSkill
 * component. If either the unit or the component is missing, the notice is dropped silently. The
 * two fields travel unit ID first, then skill ID, and Clone copies through that same pair.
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

public class PtcG2CNtf_ConsumeSP : CProtocol
{
    /// <summary>
    /// Zeroes both fields, which is the same state Clear produces.
    /// </summary>
    public PtcG2CNtf_ConsumeSP() : base(922)
    {
        m_dwUnitID = 0;
        m_wSkillID = 0;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
    {
        // A cast to CCore; any other callback type throws InvalidCastException here.
        CCore pxCore = (CCore)pNetworkCallBack;

        // The unit is looked up through UnitFactory, not through the scene used by the
        // cast-section packet. Unlike the cooldown handlers, there is no check that UnitFactory
        // itself is non-null.
        CUnit pxUnit = pxCore.UnitFactory.GetUnit(m_dwUnitID);
        if (pxUnit != null) 
        {
            LearnedSkill pxLearnedSkill = (pxUnit.GetComponent(EUnitComponentType.LearnedSkill)
                as LearnedSkill);
            if (pxLearnedSkill != null)
            {
                pxLearnedSkill.ConsumeSP(m_wSkillID);
            }
        }
    }

    public override string GetName(){ return "PtcG2CNtf_ConsumeSP"; } 

    public override ushort GetProfileLevel(){ return 3; } 

    public override void Clear()
    {
        m_dwUnitID = 0;
        m_wSkillID = 0;
    }

    /// <summary>
    /// Returns true. Clear resets both fields, so a reused instance holds no earlier values.
    /// </summary>
    public override bool IsCanCache(){ return true ; } 

    public override CData CreateData(){ return new PtcG2CNtf_ConsumeSP(); } 

    public override CData Clone(){
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData() ;
        _os_.Marshal(this);
        _os_.UnMarshal(ret);
        return ret ;
    }

    /// <summary>
    /// The order here, unit then skill, is the wire order, and UnMarshal must read in the same
    /// order or the fields swap bytes.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.Marshal(m_dwUnitID);
        _os_.Marshal(m_wSkillID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;
        _os_.UnMarshal(ref m_dwUnitID);
        _os_.UnMarshal(ref m_wSkillID);

        return os;
    }

    /// <summary>
    /// Writes both fields as name = value pairs in wire order.
    /// </summary>
    public override IStringBuilder MarshalString(IStringBuilder sb){
        CStringBuilder ossb = (CStringBuilder)sb;
        ossb.Marshal("PtcG2CNtf_ConsumeSP{");

        ossb.Marshal("m_dwUnitID = ");
        ossb.Marshal(m_dwUnitID);
        ossb.Marshal(", ");
        ossb.Marshal("m_wSkillID = ");
        ossb.Marshal(m_wSkillID);

        ossb.Marshal("}");
        return sb;
    }

    public const UInt32 PROTOCOL_TYPE = 922;

    public  UInt32 m_dwUnitID;
    public UInt16 m_wSkillID;
};

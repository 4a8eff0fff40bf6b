/*
 * Turns a standalone heal notice into a SkillHealMessage posted to the core message dispatcher,
 * which is the same message type the cast-section packet builds for each heal entry. No unit
 * lookup happens here: the healer and patient IDs are passed through as received. The four fields
 * travel in declaration order, and Clone copies the packet through Marshal and UnMarshal.
 */
using System;
using GameCore;
using core.skill;
using core.unit;
using OBBENOR;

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

public class PtcG2CNtf_HealUnit : CProtocol
{
	/// <summary>
	/// Zeroes all four fields; Clear restores the same state.
	/// </summary>
	public PtcG2CNtf_HealUnit() : base(556)
	{
        m_dwHealerID = 0;
        m_dwPatientID = 0;
        m_nPresentID = 0;
        m_nValue = 0;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
	{
		// A cast to CCore; any other callback type throws InvalidCastException.
		CCore pxCore = (CCore)pNetworkCallBack;

        // The message constructor takes the value before the present ID, while the wire order puts
        // m_nPresentID first. Keep both orders in mind when touching either.
        var healMessage = new core.skill.SkillHealMessage(
                m_dwHealerID, m_dwPatientID, m_nValue, m_nPresentID);
        pxCore.MessageDispatcher.PostMessage(healMessage);
	}

	public override string GetName(){ return "PtcG2CNtf_HealUnit"; } 

	public override ushort GetProfileLevel(){ return 3; } 

	public override void Clear()
	{
        m_dwHealerID = 0;
        m_dwPatientID = 0;
        m_nPresentID = 0;
        m_nValue = 0;
	}

	/// <summary>
	/// Caching is allowed; Clear zeroes all four fields, so a reused instance keeps no earlier
	/// values.
	/// </summary>
	public override bool IsCanCache(){ return true ; } 

	public override CData CreateData(){ return new PtcG2CNtf_HealUnit(); } 

	public override CData Clone(){
		COctetsStream _os_ = new COctetsStream();
		CData ret = CreateData() ;
		_os_.Marshal(this);
		_os_.UnMarshal(ret);
		return ret ;
	}

	/// <summary>
	/// Wire order is healer ID, patient ID, present ID, value, and UnMarshal reads in exactly this
	/// order.
	/// </summary>
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.Marshal(m_dwHealerID);
		_os_.Marshal(m_dwPatientID);
		_os_.Marshal(m_nPresentID);
		_os_.Marshal(m_nValue);

		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream _os_ = (COctetsStream)os;
		_os_.UnMarshal(ref m_dwHealerID);
		_os_.UnMarshal(ref m_dwPatientID);
		_os_.UnMarshal(ref m_nPresentID);
		_os_.UnMarshal(ref m_nValue);

		return os;
	}

	/// <summary>
	/// Formats every field as name = value pairs in wire order.
	/// </summary>
	public override IStringBuilder MarshalString(IStringBuilder sb){
		CStringBuilder ossb = (CStringBuilder)sb;
		ossb.Marshal("PtcG2CNtf_HealUnit{");

		ossb.Marshal("m_dwHealerID = ");
        ossb.Marshal(m_dwHealerID);
        ossb.Marshal(", ");
        ossb.Marshal("m_dwPatientID = ");
        ossb.Marshal(m_dwPatientID);
        ossb.Marshal(", ");
        ossb.Marshal("m_nPresentID = ");
        ossb.Marshal(m_nPresentID);
        ossb.Marshal(", ");
        ossb.Marshal("m_nValue = ");
        ossb.Marshal(m_nValue);

		ossb.Marshal("}");
		return sb;
	}

	public const UInt32 PROTOCOL_TYPE = 556;

    public UInt32 m_dwHealerID;
    public UInt32 m_dwPatientID;
    public Int32 m_nPresentID;
    public Int32 m_nValue;
};

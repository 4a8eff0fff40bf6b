/*
 * Holds the result of an automatic equipment level-up for one role and, when processed, passes it
 * to the rest of the client core as an EquipLevelupMessage. Marshal and UnMarshal write and read
 * the five fields in the same fixed order. Clone copies an instance by running it through both on
 * a fresh stream. Clear and the constructor set the same defaults, so an instance can be put back
 * to its starting state and used again.
 */
using System.Runtime.InteropServices;

using OBBENOR;

using GameCore;

public class PtcG2CAck_AutoEquipLevelup : CProtocol
{
	public const uint PROTOCOL_TYPE = 492;

	public ECliRetCode m_eErrCode;
	public uint m_dwRoleID;
	public ushort m_wLevelUpCount;
	public ushort m_wBaojiCount;
	public int m_nSaveGold;

	/// <summary>
	/// The callback must be the CCore instance, or the cast throws InvalidCastException. The role's
	/// hero notice is updated first, and then the result is posted.
	/// </summary>
	override public void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CCore pCore = ( CCore )pNetworkCallBack;
		pCore.NoticeProcessor.UpdateHeroNotice(m_dwRoleID, true);

		// The reply carries no equipment part field, so the message is given EQUIP_PART_NONE as
		// its part.
		EquipLevelupMessage message = new EquipLevelupMessage(
			m_dwRoleID,
			EEquipPart.EQUIP_PART_NONE,
			m_wLevelUpCount,
            m_wBaojiCount,
            m_nSaveGold,
			m_eErrCode);
		
		pCore.MessageDispatcher.PostMessage(message);
	}

 	public PtcG2CAck_AutoEquipLevelup()
		:
		base(PROTOCOL_TYPE)
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwRoleID = 0;
		m_wLevelUpCount = 0;
		m_wBaojiCount = 0;
		m_nSaveGold = 0;
	}

	public override string GetName()
	{
		return "PtcG2CAck_AutoEquipLevelup";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		m_eErrCode = ECliRetCode.ECRC_SUCCESS;
		m_dwRoleID = 0;
		m_wLevelUpCount = 0;
		m_wBaojiCount = 0;
		m_nSaveGold = 0;
	}

	public override bool IsCanCache()
	{
	 	return true ;
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_AutoEquipLevelup() ;
	}

	/// <summary>
	/// Copies by serialising this instance and reading it back, so any field added later must be
	/// added to both Marshal and UnMarshal or the copy will lose it.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream() ;
		CData tmpData = CreateData() ;
		tmpStream.Marshal( this ) ;
		tmpStream.UnMarshal( tmpData ) ;
		return tmpData ;
	}

	override public IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream tmpStream = ( COctetsStream )os ;
		tmpStream.Marshal( m_eErrCode );
		tmpStream.Marshal( m_dwRoleID );
		tmpStream.Marshal( m_wLevelUpCount );
		tmpStream.Marshal( m_wBaojiCount );
		tmpStream.Marshal( m_nSaveGold );
		return os ;
	}

	/// <summary>
	/// Must read in exactly the order Marshal writes; swapping two fields would shift every later
	/// value read from the stream.
	/// </summary>
	override public IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream tmpStream = ( COctetsStream )os ;
		tmpStream.UnMarshal( ref m_eErrCode );
		tmpStream.UnMarshal( ref m_dwRoleID );
		tmpStream.UnMarshal( ref m_wLevelUpCount );
		tmpStream.UnMarshal( ref m_wBaojiCount );
		tmpStream.UnMarshal( ref m_nSaveGold );
		return os ;
	}

	override public IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder tmpStream = ( CStringBuilder )sb ;
		tmpStream.Marshal( "PtcG2CAck_AutoEquipLevelup{" );
		tmpStream.Marshal(  "m_eErrCode = " ) ;
		// Writes the enum name rather than its number, so the text output shows the error code by
		// name.
		tmpStream.Marshal( ((ECliRetCode)m_eErrCode).ToString() ) ;
		tmpStream.Marshal( ", m_dwRoleID = " ) ;
		tmpStream.Marshal( m_dwRoleID ) ;
		tmpStream.Marshal( ", m_wLevelUpCount = " );
		tmpStream.Marshal( m_wLevelUpCount );
		tmpStream.Marshal( ", m_wBaojiCount = " );
		tmpStream.Marshal( m_wBaojiCount );
		tmpStream.Marshal( ", m_nSaveGold = " );
		tmpStream.Marshal( m_nSaveGold );
		tmpStream.Marshal( "}" ) ;
		return sb ;
	}

}

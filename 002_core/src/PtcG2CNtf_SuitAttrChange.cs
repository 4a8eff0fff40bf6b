/*
 * Carries a suit ID and, when processed, posts a SuitAttrChangedMessage with that ID through the
 * singleton core's message dispatcher. Process reaches the core through CSingletonCore.Instance()
 * rather than by casting its callback argument, so neither parameter is used. The one field is
 * written and read as a single uint, and Clone copies an instance through a fresh stream with that
 * pair.
 */
using System.Runtime.InteropServices;

using OBBENOR;

using GameCore;

public class PtcG2CNtf_SuitAttrChange : CProtocol
{
	public const uint PROTOCOL_TYPE = 159;

	public uint m_dwSuitID;

	override public void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		CSingletonCore singletonCore = CSingletonCore.Instance();
		SuitAttrChangedMessage message = new SuitAttrChangedMessage(m_dwSuitID);
		singletonCore.Core.MessageDispatcher.PostMessage(message);
	}

 	public PtcG2CNtf_SuitAttrChange()
		:
		base(PROTOCOL_TYPE)
	{
		m_dwSuitID = 0;
	}

	public override string GetName()
	{
		return "PtcG2CNtf_SuitAttrChange";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	/// <summary>
	/// Sets the ID back to the constructor's default of 0.
	/// </summary>
	public override void Clear()
	{
		m_dwSuitID = 0;
	}

	public override bool IsCanCache()
	{
	 	return true ;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SuitAttrChange() ;
	}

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
		tmpStream.Marshal( m_dwSuitID );
		return os ;
	}

	override public IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream tmpStream = ( COctetsStream )os ;
		tmpStream.UnMarshal( ref m_dwSuitID );
		return os ;
	}

	override public IStringBuilder MarshalString( IStringBuilder sb )
	{
		CStringBuilder tmpStream = ( CStringBuilder )sb ;
		tmpStream.Marshal( "PtcG2CNtf_SuitAttrChange{" );
		tmpStream.Marshal( "m_dwSuitID = " );
		tmpStream.Marshal( m_dwSuitID );
		tmpStream.Marshal( "}" ) ;
		return sb ;
	}

}

/*
 * Server notice carrying updated info for the WuShuang processor. Process gets the processor from
 * the core and returns early when there is none, so the update is dropped instead of applied.
 */
using OBBENOR;
using GameCore;

#region PtcG2CNtf_UpdateWuShuangInfo
public class PtcG2CNtf_UpdateWuShuangInfo : CProtocol
{
	
	public	const	uint	PROTOCOL_TYPE = 312;
	
	public	WuShuangInfo	m_oWuShuangInfo;
	
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
        // Uses an as cast, which gives null rather than throwing when the callback is not a CCore.
        CCore ccore = pNetworkCallBack as CCore;

        WuShuangProcessor wsp = ccore.GetWuShuang();
        // When there is no processor the notice is discarded, and nothing here keeps it for later.
        if (wsp == null)
        {
            return;
        }

        wsp.UpdateWuShuangInfo(m_oWuShuangInfo);
	}
	
	public	PtcG2CNtf_UpdateWuShuangInfo() : base(PROTOCOL_TYPE)
	{
		m_oWuShuangInfo	= new WuShuangInfo();
	}
	
	public override string GetName()
	{
		return "PtcG2CNtf_UpdateWuShuangInfo";
	}
	
	public override ushort GetProfileLevel()
	{
		return 0;
	}
	
	public override void Clear()
	{
		m_oWuShuangInfo.Clear();
	}
	
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateWuShuangInfo();
	}
	
	public override CData Clone()
	{
		// Copies through a marshal and unmarshal round trip into a new instance.
		COctetsStream os = new COctetsStream();
		CData cdata = this.CreateData();
		os.Marshal(this);
		os.UnMarshal(cdata);
		return	cdata;
	}
	
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		// The single nested info object is the whole wire body.
		oct.Marshal(m_oWuShuangInfo);
		return	os;
	}
	
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oct = (COctetsStream)os;
		oct.UnMarshal(m_oWuShuangInfo);
		return	os;
	}
	
	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder osb = (CStringBuilder)sb;
		osb.Marshal("PtcG2CNtf_UpdateWuShuangInfo{");
		osb.Marshal("m_oWuShuangInfo = ");
		osb.Marshal(m_oWuShuangInfo);
		osb.Marshal("}");
		return	sb;
	}
}
#endregion

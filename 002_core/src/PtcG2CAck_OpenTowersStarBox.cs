/*
 * Handles the reply to opening a tower star box. On a success code, it asks the hundreds-towers
 * module to refresh its star-box state and then tells the notice processor to update the towers
 * view. The drop info is decoded after the result code but is not passed on by Process.
 */
using OBBENOR;
using GameCore;

public class PtcG2CAck_OpenTowersStarBox : CProtocol
{
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		var core = (CCore)pNetworkCallBack;
		if(m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			core.GetHundredsTowers().UpdateStarBoxInfo();
			core.NoticeProcessor.UpdateHundredsTowers();
		}
	}

	public const uint PROTOCOL_TYPE = 590;
	public PtcG2CAck_OpenTowersStarBox() : base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		// The drop info object is allocated once here. Clear and UnMarshal work on it in place
		// rather than replacing it, so it stays the same object across resets and decoding.
		m_oDropInfo = new BattleDropInfo();
	}
	public override string GetName()
	{
		return "PtcG2CAck_OpenTowersStarBox";
	}
	public override ushort GetProfileLevel()
	{
		return 0;
	}


	/// proto中成员 
	public ECliRetCode m_eResult;
	public BattleDropInfo m_oDropInfo;
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_oDropInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CAck_OpenTowersStarBox();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		os.Marshal(this);
		CData data = CreateData();
		os.UnMarshal(data);
		return data;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.Marshal(m_eResult);
		cos.Marshal(m_oDropInfo);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream cos = (COctetsStream) os;
		cos.UnMarshal(ref m_eResult);
		cos.UnMarshal(m_oDropInfo);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		CStringBuilder csb = (CStringBuilder) sb;
		csb.Marshal("PtcG2CAck_OpenTowersStarBox{");
		csb.Marshal("m_eResult = ");
		csb.Marshal(m_eResult.ToString());
		csb.Marshal(", m_oDropInfo = ");
		csb.Marshal(m_oDropInfo);
		csb.Marshal("}");
		return sb;
	}
};

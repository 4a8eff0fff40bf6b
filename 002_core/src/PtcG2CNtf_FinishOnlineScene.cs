/*
 * Reports the end of an online scene with a result code and a total damage figure. The damage is
 * stored on the arena scene controller only when the scene's map type is EMT_REAL_ZHENGBA and its
 * controller is a CArenaSceneController. A success or fail campaign message is then posted through
 * the core's dispatcher. On the wire the result comes first, then the damage.
 */
using OBBENOR;

public class PtcG2CNtf_FinishOnlineScene : CProtocol
{
	public PtcG2CNtf_FinishOnlineScene() : base(612u)
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_dwTotalDamage = 0u;
	}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore ccore = (GameCore.CCore)pNetworkCallBack;
		if (ccore.Scene != null && ccore.Scene.MapCfg.MapType == EMapType.EMT_REAL_ZHENGBA)
		{
			GameCore.CArenaSceneController carenaSceneController = ccore.Scene.SceneController as GameCore.CArenaSceneController;
			if (carenaSceneController != null)
			{
				// This is set before the message below is posted, so whatever handles that message
				// can already read the new AllDamage.
				carenaSceneController.AllDamage = this.m_dwTotalDamage;
			}
		}
		// Only ECRC_SUCCESS counts as success; every other code posts FailCampaignMessage. This
		// branch runs even when no scene is loaded.
		if (this.m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			ccore.MessageDispatcher.PostMessage(new GameCore.SuccessCampaignMessage());
		}
		else
		{
			ccore.MessageDispatcher.PostMessage(new GameCore.FailCampaignMessage());
		}
	}

	public override string GetName()
	{
		return "PtcG2CNtf_FinishOnlineScene";
	}

	public override ushort GetProfileLevel()
	{
		return 0;
	}

	public override void Clear()
	{
		this.m_eResult = ECliRetCode.ECRC_SUCCESS;
		this.m_dwTotalDamage = 0u;
	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_FinishOnlineScene();
	}

	public override CData Clone()
	{
		COctetsStream coctetsStream = new COctetsStream();
		CData cdata = this.CreateData();
		((IOctetsStream)coctetsStream).Marshal(this);
		((IOctetsStream)coctetsStream).UnMarshal(cdata);
		return cdata;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		// The enum goes through the concrete COctetsStream overload rather than the interface, and
		// so does its read in UnMarshal.
		coctetsStream.Marshal(this.m_eResult);
		((IOctetsStream)coctetsStream).Marshal(this.m_dwTotalDamage);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream coctetsStream = (COctetsStream)os;
		coctetsStream.UnMarshal(ref this.m_eResult);
		((IOctetsStream)coctetsStream).UnMarshal(ref this.m_dwTotalDamage);
		return os;
	}

	public override IStringBuilder MarshalString(IStringBuilder sb)
	{
		 // The result is written by its enum member name via ToString, not by its numeric value.
		 CStringBuilder stringBuilder = (CStringBuilder)sb;
		((IStringBuilder)stringBuilder).Marshal("PtcG2CNtf_FinishOnlineScene{");
		((IStringBuilder)stringBuilder).Marshal("m_eResult = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_eResult.ToString());
		((IStringBuilder)stringBuilder).Marshal(", m_dwTotalDamage = ");
		((IStringBuilder)stringBuilder).Marshal(this.m_dwTotalDamage);
		((IStringBuilder)stringBuilder).Marshal("}");
		return sb;
	}

	public const uint PROTOCOL_TYPE = 612u;

	public ECliRetCode m_eResult;

	public uint m_dwTotalDamage;
}

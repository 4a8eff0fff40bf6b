/*
 * Forces a win in the current campaign by calling OnWinCampaign on the scene's controller. This
 * happens only when a scene is loaded whose map config has type EMT_CAMPAIGN.
 */
using OBBENOR;
using GameCore;

public class GM_WinCampaign : CGMFunc
{
	protected override bool _Execute( object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage )
	{
		CCore	pCore = (CCore)pUserData;
		strReturnMessage = "";

		// The checks run scene, then map config, then map type, so each later access has its
		// object present.
		if (pCore.Scene == null) return false;

		if (pCore.Scene.MapCfg == null) return false;

		if (pCore.Scene.MapCfg.MapType != EMapType.EMT_CAMPAIGN)
			return false;

		// The as-cast yields null when the controller is not a CRoomSceneController.
		CRoomSceneController pCampaignController = pCore.Scene.SceneController as CRoomSceneController;
		pCampaignController.OnWinCampaign();

		return true;
	}

	public GM_WinCampaign()
	{

	}

	public override string GetGMFuncName()
	{
		return "WinCampaign";
	}

	protected override bool _ParseParam()
	{
		return true;
	}

	protected override void _DefineParam()
	{
	}
}

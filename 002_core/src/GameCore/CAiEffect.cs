/*
 * Defines named AI effects, the manager that looks them up by name, and a few AI user actions that
 * forward to the unit's AI manager. Each effect class gives a name, a Create that returns a new
 * instance of the same class, a _Param that reads string arguments into fields, and an Execute
 * that applies the stored values to a unit. CAiEffectMgr keeps one instance per name, keyed by the
 * trimmed, lower-cased name, so lookups ignore case and surrounding spaces. Many effects reach
 * game state through the shared CSingletonCore instance rather than the passed unit. The user
 * actions cast their IAiUnit to CUnit and write their outcome to m_dReturn, usually 1 or 0.
 */
using System;
using OBBENOR;
using System.Collections.Generic;
using GameCore;
using core.unit;
using core.buff;
using core.skill;
using core.scene;


namespace GameCore
{
	/// <summary>
	/// Triggers a cut scene by posting a CutSceneMessage, unless the current map's settings or
	/// campaign progress say to skip it.
	/// </summary>
	public class CAiPlayCutScene : CAiEffect
	{
		/// <summary>
		/// Cut scene ID passed unchanged into the CutSceneMessage; set only by _Param.
		/// </summary>
		private string csID;

		public override string GetName()
		{
			return "PlayCutScene";
		}

		public override CAiEffect Create()
		{
			return new CAiPlayCutScene();
		}

		/// <summary>
		/// Takes exactly one argument; any other count returns false and leaves csID as it was.
		/// </summary>
		protected override bool _Param(string[] oVecArg)
		{
			if (oVecArg.Length != 1)
			{
				return false;
			}

			csID = oVecArg[0];

			return true;
		}

		/// <summary>
		/// Every path returns true, including the skip cases, so a caller cannot tell a skipped cut
		/// scene from a played one by the result.
		/// </summary>
		public override bool Execute(CUnit pUnit)
		{
			// Campaign maps with Difficulty 2 skip the cut scene before any progress check.
			if(CSingletonCore.Instance().Core.Scene.MapCfg.MapType == EMapType.EMT_CAMPAIGN && CSingletonCore.Instance().Core.Scene.MapCfg.Difficulty == 2)
			{
				return true;
			}
			
			// StarToCancel chooses the skip test: with it set, the scene is skipped only when the
			// map's grade equals 3; without it, the scene is skipped once the map is accomplished.
			if (CSingletonCore.Instance().Core.Scene.MapCfg.StarToCancel)
			{
				if (pUnit.Core.GetCampaign().GetGrade(pUnit.Core.Scene.MapID) == 3)
				{
					return true;
				}
			}
			else if (pUnit.Core.GetCampaign().HasAccomplished(pUnit.Core.Scene.MapID))
			{
				return true;
			}

			// A boss NPC gets a delayed post through a timer; every other unit stops NPC movement,
			// the hero's skill and the hero's path first, then posts at once.
			if (pUnit.UnitType == EUnitType.EUT_NPC
				 && pUnit.NpcType == ENpcType.ENT_BOSS)
			{
				if (pUnit.Scene != null)
				{
					pUnit.Scene.WaitBeforeEndTime = 1100;
				}
				CutSceneMessage oCutSceneMessage = new CutSceneMessage(csID);

				// The timer is bound to the message and registered with TimerMgr, which then owns
				// posting it.
				CDelayPostMessageTimer findPathTimer = new CDelayPostMessageTimer();
				findPathTimer.Bind(oCutSceneMessage);
				CSingletonCore.Instance().Core.TimerMgr.SetTimer(findPathTimer, "CAiPlayCutScene::CDelayPostMessageTimer", 1, 1, 1001);
			}
			else
			{
				// Each guard only skips its own step; the PathMgr.StopMove call below runs whether
				// or not Account or CurHero passed the check above it.
				if (CSingletonCore.Instance().Core.Scene != null)
				{
					CSingletonCore.Instance().Core.Scene.StopAllNpcMove();
				}
				if (CSingletonCore.Instance().Core.Account != null
					&& CSingletonCore.Instance().Core.Account.CurHero != null
					&& CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr != null)
				{
					CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr.StopSkillImmediately();
				}
				CSingletonCore.Instance().Core.PathMgr.StopMove(CSingletonCore.Instance().Core.Account.CurHero, true);
				CutSceneMessage oCutSceneMessage = new CutSceneMessage(csID);
				CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oCutSceneMessage);
			}

			return true;
		}

	}
}

namespace GameCore
{
	/// <summary>
	/// Same flow as CAiPlayCutScene, but builds a ChatMessage from chatID and registers its timer
	/// under its own name.
	/// </summary>
	public class CAiPlayChat : CAiEffect
	{
		private string chatID;

		public override string GetName()
		{
			return "PlayChat";
		}

		public override CAiEffect Create()
		{
			return new CAiPlayChat();
		}

		protected override bool _Param(string[] oVecArg)
		{
			if (oVecArg.Length != 1)
			{
				return false;
			}

			chatID = oVecArg[0];

			return true;
		}

		public override bool Execute(CUnit pUnit)
		{
			if(CSingletonCore.Instance().Core.Scene.MapCfg.MapType == EMapType.EMT_CAMPAIGN && CSingletonCore.Instance().Core.Scene.MapCfg.Difficulty == 2)
			{
				return true;
			}
			
			if (CSingletonCore.Instance().Core.Scene.MapCfg.StarToCancel)
			{
				if (pUnit.Core.GetCampaign().GetGrade(pUnit.Core.Scene.MapID) == 3)
				{
					return true;
				}
			}
			else if (pUnit.Core.GetCampaign().HasAccomplished(pUnit.Core.Scene.MapID))
			{
				return true;
			}

			// Same boss test as the cut scene effect: a boss delays the chat through a timer, and
			// any other unit halts movement and skills before posting.
			if (pUnit.UnitType == EUnitType.EUT_NPC
				 && pUnit.NpcType == ENpcType.ENT_BOSS)
			{
				if (pUnit.Scene != null)
				{
					pUnit.Scene.WaitBeforeEndTime = 1100;
				}
				ChatMessage oChatMessage = new ChatMessage(chatID);

				CDelayPostMessageTimer findPathTimer = new CDelayPostMessageTimer();
				findPathTimer.Bind(oChatMessage);
				CSingletonCore.Instance().Core.TimerMgr.SetTimer(findPathTimer, "CAiPlayChat::CDelayPostMessageTimer", 1, 1, 1001);
			}
			else
			{
				if (CSingletonCore.Instance().Core.Scene != null)
				{
					CSingletonCore.Instance().Core.Scene.StopAllNpcMove();
				}
				if (CSingletonCore.Instance().Core.Account != null
					&& CSingletonCore.Instance().Core.Account.CurHero != null
					&& CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr != null)
				{
					CSingletonCore.Instance().Core.Account.CurHero.UnitAiMgr.StopSkillImmediately();
				}
				CSingletonCore.Instance().Core.PathMgr.StopMove(CSingletonCore.Instance().Core.Account.CurHero, true);
				ChatMessage oChatMessage = new ChatMessage(chatID);
				CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oChatMessage);
			}

			return true;
		}

	}
}

namespace GameCore
{

/// <summary>
/// Starts the unit walking to a fixed point read from two arguments.
/// </summary>
public class CAiEffectStartPointWalk : GameCore.CAiEffect
{
	private CGeometry2D.CPoint dest = new CGeometry2D.CPoint();

	public override string GetName()
	{
		return "StartPointWalk";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectStartPointWalk();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 2)
		{
			return false;
		}

		// double.Parse throws on text it cannot read instead of returning false, so a bad
		// coordinate surfaces as an exception from _Param.
		dest.x = double.Parse(oVecArg[0]);
		dest.y = double.Parse(oVecArg[1]);

		return true;
	}
	public override bool Execute(GameCore.CUnit pUnit)
	{
		pUnit.UnitAiMgr.StartPointWalk(dest);
		return true;
	}
}

/// <summary>
/// Removes the executing unit from its scene, passing an optional numeric ID along with the unit
/// ID.
/// </summary>
public class CAiEffectRemoveSelf : GameCore.CAiEffect
{
	/// <summary>
	/// Stays -1 unless exactly one integer argument is given.
	/// </summary>
	private int m_nAniID = -1;

	public override string GetName()
	{
		return "RemoveSelf";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectRemoveSelf();
	}
	protected override bool _Param(string[] oVecArg)
	{
		// Argument counts other than one are accepted and keep the current value, so "RemoveSelf"
		// with no argument uses -1, while one argument "7" sets 7 and one argument "x" returns
		// false.
		if (oVecArg.Length == 1)
		{
			int nAnxID = 0;
			if (!Int32.TryParse(oVecArg[0], out nAnxID))
			{
				return false;
			}
			m_nAniID = nAnxID;
		}

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		pUnit.Core.Scene.RemoveUnit(pUnit.UnitID, m_nAniID);
		return true;
	}
}


/// <summary>
/// Adds a temporary NPC wave by file name, only when the scene is driven by a CRoomSceneController.
/// </summary>
public class CAiEffectAddNpcWave : GameCore.CAiEffect
{
	private string waveFileName;

	public override string GetName()
	{
		return "AddNpcWave";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectAddNpcWave();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		waveFileName = oVecArg[0];

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		if (pUnit == null || pUnit.Core.Scene == null || pUnit.Core.Scene.SceneController == null)
		{
			return false;
		}

		// Any other controller type leaves the scene unchanged and still returns true; only a null
		// unit, scene or controller returns false.
		if (pUnit.Core.Scene.SceneController is CRoomSceneController)
		{
			CRoomSceneController roomSceneCtrl = pUnit.Core.Scene.SceneController as CRoomSceneController;
			if (roomSceneCtrl == null)
			{
				return false;
			}

			roomSceneCtrl.AddTempNpcWave(waveFileName);
		}
		return true;
	}
}


/// <summary>
/// Adds a buff of a given ID and level to the executing unit.
/// </summary>
public class CAiEffectAddBuff : GameCore.CAiEffect
{
	private ushort buffID;
	private ushort buffLevel;

	public override string GetName()
	{
		return "AddBuff";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectAddBuff();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 2)
		{
			return false;
		}

		// UInt16.Parse allows 0 to 65535; a larger or non-numeric value throws rather than
		// returning false.
		buffID = UInt16.Parse(oVecArg[0]);
		buffLevel = UInt16.Parse(oVecArg[1]);


		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		BuffList pBuffList = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
		// The unit's own ID is passed as the buff's source ID, with EBuffSource.Other and a final
		// 0.
		pBuffList.AddBuff(buffID, buffLevel, pUnit.UnitID, EBuffSource.Other, 0);

		return true;
	}
}


/// <summary>
/// Ends the current campaign as a win or a loss, based on one boolean argument.
/// </summary>
public class CAiEffectEndMission : GameCore.CAiEffect
{
	private bool win;

	public override string GetName()
	{
		return "EndMission";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectEndMission();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		// bool.Parse accepts "true" or "false" in any case; text it rejects is caught, win keeps
		// its current value, and _Param still returns true.
		try
		{
			win = bool.Parse(oVecArg[0]);
		}
		catch (System.Exception e)
		{
			string sMsg = e.Message;
		}

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		CRoomSceneController roomSceneCtrl = pUnit.Core.Scene.SceneController as CRoomSceneController;
		if (roomSceneCtrl == null)
		{
			return false;
		}

		if (win)
		{
			roomSceneCtrl.OnWinCampaign();
		}
		else
		{
			roomSceneCtrl.OnFailCampaign();
		}
		return true;
	}
}


/// <summary>
/// Starts the unit following the player; the result of StartFollow becomes the effect's result.
/// </summary>
public class CAiEffectStartFollowPlayer : GameCore.CAiEffect
{
	public override string GetName()
	{
		return "StartFollowPlayer";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectStartFollowPlayer();
	}
	protected override bool _Param(string[] oVecArg)
	{
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		return pUnit.UnitAiMgr.StartFollow();
	}
}


/// <summary>
/// Stops following; CAiEffectStopFollowPoint calls the same StopFollow.
/// </summary>
public class CAiEffectStopFollowPlayer : GameCore.CAiEffect
{
	public override string GetName()
	{
		return "StopFollowPlayer";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectStopFollowPlayer();
	}
	protected override bool _Param(string[] oVecArg)
	{
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		return pUnit.UnitAiMgr.StopFollow();
	}
}


/// <summary>
/// Asks the room controller to clear NPCs in the wave, passing the executing unit; a scene without
/// a room controller returns false.
/// </summary>
public class CAiEffectClearNpcInWave : GameCore.CAiEffect
{
	public override string GetName()
	{
		return "ClearNpcInWave";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectClearNpcInWave();
	}
	protected override bool _Param(string[] oVecArg)
	{
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		CRoomSceneController roomSceneCtrl = pUnit.Core.Scene.SceneController as CRoomSceneController;
		if (roomSceneCtrl == null)
		{
			return false;
		}
		roomSceneCtrl.ClearNpcInWave(pUnit);

		return true;
	}
}


/// <summary>
/// Opens the door with the given ID through the room controller.
/// </summary>
public class CAiEffectOpenDoor : GameCore.CAiEffect
{
	private uint doorID;

	public override string GetName()
	{
		return "OpenDoor";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectOpenDoor();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		// UInt32.Parse throws on a negative or non-numeric value instead of returning false.
		doorID = UInt32.Parse(oVecArg[0]);

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		CRoomSceneController roomSceneCtrl = pUnit.Core.Scene.SceneController as CRoomSceneController;
		if (roomSceneCtrl == null)
		{
			return false;
		}
		roomSceneCtrl.OpenDoorByDoorID(doorID);

		return true;
	}
}


/// <summary>
/// Closes a door by ID; argument rules match CAiEffectOpenDoor.
/// </summary>
public class CAiEffectCloseDoor : GameCore.CAiEffect
{
	private uint doorID;

	public override string GetName()
	{
		return "CloseDoor";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectCloseDoor();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		doorID = UInt32.Parse(oVecArg[0]);

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		CRoomSceneController roomSceneCtrl = pUnit.Core.Scene.SceneController as CRoomSceneController;
		if (roomSceneCtrl == null)
		{
			return false;
		}
		roomSceneCtrl.CloseDoorByDoorID(doorID);

		return true;
	}
}

/// <summary>
/// Makes the unit follow a fixed point given as two floats.
/// </summary>
public class CAiEffectStartFollowPoint : GameCore.CAiEffect
{
	private float x = 0;
	private float z = 0;

	public override string GetName()
	{
		return "StartFollowPoint";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectStartFollowPoint();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 2)
		{
			return false;
		}

		x = float.Parse(oVecArg[0]);
		z = float.Parse(oVecArg[1]);
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		CGeometry2D.CPoint oPoint = new CGeometry2D.CPoint();
		oPoint.x = x;
		// The second argument, stored as z, goes into the point's y, so arguments "3 8" give the
		// point (3, 8).
		oPoint.y = z;
		return pUnit.UnitAiMgr.StartFollowPoint(oPoint);
	}
}


/// <summary>
/// Shares StopFollow with CAiEffectStopFollowPlayer, so it ends whichever follow mode is active in
/// that call.
/// </summary>
public class CAiEffectStopFollowPoint : GameCore.CAiEffect
{
	public override string GetName()
	{
		return "StopFollowPoint";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectStopFollowPoint();
	}
	protected override bool _Param(string[] oVecArg)
	{
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		return pUnit.UnitAiMgr.StopFollow();
	}
}

/// <summary>
/// Forwards arrival recording to the scene and returns its result.
/// </summary>
public class CAiEffectRecordFollowPointArrival : GameCore.CAiEffect
{
	public override string GetName()
	{
		return "RecordFollowPointArrival";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectRecordFollowPointArrival();
	}
	protected override bool _Param(string[] oVecArg)
	{
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		return pUnit.Core.Scene.RecordFollowPointArrival(pUnit);
	}
}

/// <summary>
/// Passes a parsed integer time to the AI manager's AddNappAfterSkill.
/// </summary>
public class CAiEffectNappAfterSkill : GameCore.CAiEffect
{
	int m_nNappTime = 0;

	public override string GetName()
	{
		return "NappAfterSkill";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectNappAfterSkill();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		// On a failed parse TryParse sets m_nNappTime to 0 before _Param returns false.
		if (!Int32.TryParse(oVecArg[0], out m_nNappTime))
		{
			return false;
		}

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		pUnit.UnitAiMgr.AddNappAfterSkill(m_nNappTime);
		return true;
	}

}

/// <summary>
/// Shows one text argument on screen through the unit's AI manager.
/// </summary>
public class CAiEffectSystemMsg : GameCore.CAiEffect
{
	string m_strMsg = "";

	public override string GetName()
	{
		return "SystemMsg";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectSystemMsg();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		m_strMsg = oVecArg[0];

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		// The false argument is passed unchanged on every call.
		pUnit.UnitAiMgr.PlayTextOnScreen(m_strMsg, false);
		return true;
	}

}

/// <summary>
/// Posts a PriorHeroTypeMessage whose hero type is parsed from the one stored argument.
/// </summary>
public class CAiEffectChangePriorHeroType : GameCore.CAiEffect
{
	string m_strMsg = "";

	public override string GetName()
	{
		return "ChangePriorHeroType";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectChangePriorHeroType();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		m_strMsg = oVecArg[0];

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		// The message starts as EHERO_TYPE_INVALIDE, which is what gets posted if parsing fails.
		core.scene.PriorHeroTypeMessage oMsg = new PriorHeroTypeMessage(EHeroType.EHERO_TYPE_INVALIDE);
		try
		{
			// Enum.Parse is case-sensitive and also accepts numeric text, so "3" yields the value
			// 3 even if no member has it.
			oMsg.heroType = (EHeroType)System.Enum.Parse(typeof(EHeroType), m_strMsg);
		}
		catch (System.Exception)
		{

		}
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oMsg);
		return true;
	}

}

/// <summary>
/// Sets the unit's faction ID and posts a ChangeFractionMessage carrying the unit.
/// </summary>
public class CAiEffectChangeFraction : GameCore.CAiEffect
{
	private int fractionID = 0;

	public override string GetName()
	{
		return "ChangeFraction";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectChangeFraction();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 1)
		{
			return false;
		}

		if (!Int32.TryParse(oVecArg[0], out fractionID))
		{
			return false;
		}

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		// The field is set before the message is posted, so handlers see the new value; the cast
		// keeps only the low 16 bits in an unchecked context, so 65537 becomes 1.
		pUnit.FactionID = (ushort)fractionID;
		core.unit.ChangeFractionMessage oMsg = new ChangeFractionMessage(pUnit);
		CSingletonCore.Instance().Core.MessageDispatcher.PostMessage(oMsg);
		return true;
	}
}

/// <summary>
/// Records that the unit reached a point, through the current scene.
/// </summary>
public class CAiEffectRecordReachPoint : GameCore.CAiEffect
{
	private int fractionID = 0;

	public override string GetName()
	{
		return "RecordReachPoint";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectRecordReachPoint();
	}
	protected override bool _Param(string[] oVecArg)
	{
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		// With no scene loaded the effect does nothing and still reports success.
		if (CSingletonCore.Instance().Core.Scene == null)
		{
			return true;
		}

		CSingletonCore.Instance().Core.Scene.RecordReachPoint(pUnit);
		return true;
	}
}

/// <summary>
/// Stores its first argument and makes no change when executed.
/// </summary>
public class CAiEffectPrint : GameCore.CAiEffect
{
	private string strStr = "nostr";

	public override string GetName()
	{
		return "Print";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectPrint();
	}
	protected override bool _Param(string[] oVecArg)
	{
		// At least one argument is needed; an empty array throws IndexOutOfRangeException.
		strStr = oVecArg[0];

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		return true;
	}
}

/// <summary>
/// Registered under the name "RemoveBuff"; removes one buff by ID from the unit.
/// </summary>
public class CAiEffectRemoveBuffID : GameCore.CAiEffect
{
	private ushort buffID = 0;

	public override string GetName()
	{
		return "RemoveBuff";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiEffectRemoveBuffID();
	}

	protected override bool _Param(string[] oVecArg)
	{
		// Reads only the first argument; extra arguments are ignored, and text outside 0 to 65535
		// returns false.
		if (!ushort.TryParse(oVecArg[0], out buffID))
		{
			return false;
		}

		return true;
	}

	public override bool Execute(CUnit pUnit)
	{
		if (pUnit == null)
		{
			return false;
		}

		BuffList pBuffList = pUnit.GetComponent(EUnitComponentType.BuffList) as BuffList;
		// Returns false when the unit has no BuffList, otherwise whatever RemoveBuffID reports.
		return pBuffList != null && pBuffList.RemoveBuffID(buffID);
	}
};
/// <summary>
/// Interrupts the unit's current skill and movement, then queues a priority skill with the flag
/// false.
/// </summary>
public class CAiStopToInsert : GameCore.CAiEffect
{
	uint m_dwSkillID = 0;

	public override string GetName()
	{
		return "StopToInsert";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiStopToInsert();
	}
	protected override bool _Param(string[] oVecArg)
	{
		m_dwSkillID = 0;
		if (!UInt32.TryParse(oVecArg[0], out m_dwSkillID))
		{
			return false;
		}

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null)
		{
			return false;
		}

		// Stopping happens before the insert, so the queued skill is not started behind a running
		// one.
		pUnit.UnitAiMgr.StopSkillImmediately();
		pUnit.UnitAiMgr.StopMove();
		pUnit.UnitAiMgr.NpcAiCtrl.InsertPrioritySkillID(m_dwSkillID, false);
		return true;
	}

}

/// <summary>
/// Same as CAiStopToInsert but passes true as the insert flag.
/// </summary>
public class CAiStopToInsertOnce : GameCore.CAiEffect
{
	uint m_dwSkillID = 0;

	public override string GetName()
	{
		return "StopToInsertOnce";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiStopToInsertOnce();
	}
	protected override bool _Param(string[] oVecArg)
	{
		m_dwSkillID = 0;
		if (!UInt32.TryParse(oVecArg[0], out m_dwSkillID))
		{
			return false;
		}

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null)
		{
			return false;
		}

		pUnit.UnitAiMgr.StopSkillImmediately();
		pUnit.UnitAiMgr.StopMove();
		pUnit.UnitAiMgr.NpcAiCtrl.InsertPrioritySkillID(m_dwSkillID, true);
		return true;
	}

}

/// <summary>
/// Queues a priority skill with the flag true without stopping the current skill or movement.
/// </summary>
public class CAiInsertSkillOnce : GameCore.CAiEffect
{
	uint m_dwSkillID = 0;

	public override string GetName()
	{
		return "InsertSkillOnce";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiInsertSkillOnce();
	}
	protected override bool _Param(string[] oVecArg)
	{
		m_dwSkillID = 0;
		if (!UInt32.TryParse(oVecArg[0], out m_dwSkillID))
		{
			return false;
		}

		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		if (pUnit.UnitAiMgr == null || pUnit.UnitAiMgr.NpcAiCtrl == null)
		{
			return false;
		}

		pUnit.UnitAiMgr.NpcAiCtrl.InsertPrioritySkillID(m_dwSkillID, true);
		return true;
	}

}

/// <summary>
/// Adds to or overwrites a scene value identified by an integer key.
/// </summary>
public class CAiChangeSceneValue : GameCore.CAiEffect
{
	private int keyTag = 0;
	private int countV = 0;
	private int isSet = 0;

	public override string GetName()
	{
		return "ChangeSceneValue";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiChangeSceneValue();
	}
	protected override bool _Param(string[] oVecArg)
	{
		if (oVecArg.Length != 3)
		{
			return false;
		}

		// Three integers are needed; int.Parse throws on non-numeric text.
		keyTag = int.Parse(oVecArg[0]);
		countV = int.Parse(oVecArg[1]);
		isSet = int.Parse(oVecArg[2]);

		return true;
	}

	public override bool Execute(CUnit pUnit)
	{
		if (pUnit == null || CSingletonCore.Instance().Core.Scene == null)
		{
			return false;
		}

		// isSet 0 adds countV, and any other value calls ChangeSceneValue, so arguments "4 10 0"
		// call AddSceneValue(4, 10) and "4 10 1" call ChangeSceneValue(4, 10).
		if (isSet == 0)
		{
			CSingletonCore.Instance().Core.Scene.AddSceneValue(keyTag, countV);
		}
		else
		{
			CSingletonCore.Instance().Core.Scene.ChangeSceneValue(keyTag, countV);
		}
		return true;
	}
}

public class CAiAddGuildWarScore : GameCore.CAiEffect
{

	public override string GetName()
	{
		return "AddGuildWarScore";
	}

	public override GameCore.CAiEffect Create()
	{
		return new CAiAddGuildWarScore();
	}
	protected override bool _Param(string[] oVecArg)
	{
		return true;
	}
	public override bool Execute(CUnit pUnit)
	{
		return true;
	}
}

}

namespace GameCore
{

	/// <summary>
	/// Holds one prototype instance per AI effect name and returns it by name.
	/// </summary>
	public class CAiEffectMgr
	{
		private CCore m_pCore;
		/// <summary>
		/// Keys are trimmed and lower-cased names.
		/// </summary>
		private SortedDictionary<string, CAiEffect> m_oMapAiEffect = new SortedDictionary<string, CAiEffect>();


		public CAiEffectMgr(CCore pCore)
		{
			m_pCore = pCore;
		}

		/// <summary>
		/// Registers each effect in turn; the first failure returns false right away, leaving the
		/// effects before it registered. A second Init on the same manager fails on its first name.
		/// </summary>
		public bool Init()
		{
			if (!Register(new CAiOpenBranch()))
			{
				return false;
			}

			if (!Register(new CAiCloseBranch()))
			{
				return false;
			}

			if (!Register(new CAiResetPoll()))
			{
				return false;
			}

			if (!Register(new CAiStartPoll()))
			{
				return false;
			}

			if (!Register(new CAiStopPoll()))
			{
				return false;
			}

			if (!Register(new CAiChangeMainSkillList()))
			{
				return false;
			}

			if (!Register(new CAiInsertSkill()))
			{
				return false;
			}

			if (!Register(new CAiPlayCutScene()))
			{
				return false;
			}

			if (!Register(new CAiPlayChat()))
			{
				return false;
			}

			if (!Register(new CAiEffectStartPointWalk()))
			{
				return false;
			}

			if (!Register(new CAiEffectRemoveSelf()))
			{
				return false;
			}

			if (!Register(new CAiEffectAddNpcWave()))
			{
				return false;
			}

			if (!Register(new CAiEffectAddBuff()))
			{
				return false;
			}

			if (!Register(new CAiEffectEndMission()))
			{
				return false;
			}

			if (!Register(new CAiEffectStartFollowPlayer()))
			{
				return false;
			}

			if (!Register(new CAiEffectStopFollowPlayer()))
			{
				return false;
			}

			if (!Register(new CAiEffectClearNpcInWave()))
			{
				return false;
			}

			if (!Register(new CAiEffectOpenDoor()))
			{
				return false;
			}

			if (!Register(new CAiEffectCloseDoor()))
			{
				return false;
			}

			if (!Register(new CAiEffectStartFollowPoint()))
			{
				return false;
			}

			if (!Register(new CAiEffectStopFollowPoint()))
			{
				return false;
			}

			if (!Register(new CAiEffectRecordFollowPointArrival()))
			{
				return false;
			}

			if (!Register(new CAiEffectNappAfterSkill()))
			{
				return false;
			}

			if (!Register(new CAiEffectSystemMsg()))
			{
				return false;
			}

			if (!Register(new CAiEffectChangePriorHeroType()))
			{
				return false;
			}
			if (!Register(new CAiEffectChangeFraction()))
			{
				return false;
			}
			if (!Register(new CAiEffectRecordReachPoint()))
			{
				return false;
			}

			if (!Register(new CAiEffectPrint()))
			{
				return false;
			}

			if (!Register(new CAiEffectRemoveBuffID()))
			{
				return false;
			}

			if (!Register(new CAiStopToInsert()))
			{
				return false;
			}

			if (!Register(new CAiStopToInsertOnce()))
			{
				return false;
			}

			if (!Register(new CAiInsertSkillOnce()))
			{
				return false;
			}

			if (!Register(new CAiChangeSceneValue()))
			{
				return false;
			}

			if (!Register(new CAiAddGuildWarScore()))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Rejects null and any name already present, comparing names after trimming and
		/// lower-casing.
		/// </summary>
		public bool Register(CAiEffect pAiEffect)
		{
			if (pAiEffect == null)
			{
				return false;
			}

			if (GetAiEffect(pAiEffect.GetName()) != null)
			{
				return false;
			}

			// "PlayCutScene" is stored as "playcutscene", so " PLAYCUTSCENE " later finds it.
			m_oMapAiEffect.Add(pAiEffect.GetName().Trim().ToLower(), pAiEffect);

			return true;
		}

		/// <summary>
		/// Returns null for an unknown name; a null name throws, because Trim is called on it.
		/// </summary>
		public CAiEffect GetAiEffect(string strEffectName)
		{
			string keyStr = strEffectName.Trim().ToLower();
			CAiEffect oEffect = null;
			if (!m_oMapAiEffect.TryGetValue(keyStr, out oEffect))
			{
				return null;
			}

			return oEffect;
		}
	};
};
/// <summary>
/// Asks the AI manager to release the last attack point and stores 1 or 0 in m_dReturn.
/// </summary>
public class ReleaseLastAttackPoint : CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		// pAiUnit must be a CUnit; any other type makes unit null and the next line throws.
		GameCore.CUnit unit = pAiUnit as GameCore.CUnit;
		this.m_dReturn = unit.UnitAiMgr.ReleaseLastAttackPoint() ? 1 : 0;

		return true;
	}

	public override CActionBase CreateCopy()
	{
		return new ReleaseLastAttackPoint();
	}

	public override string GetActionName()
	{
		return "ReleaseLastAttackPoint";
	}

	protected override bool _DefineParam(CStringTable roStringTable) { return true; }
}
/// <summary>
/// Turns the unit toward the target ID read as a parameter; m_dReturn is 1 if RotateBeforeCastSkill
/// returned true.
/// </summary>
public class RotateToAttackTarget : CUserAction
{
	uint m_dwTargetUnitID = 0;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		GameCore.CUnit unit = pAiUnit as GameCore.CUnit;

		m_dReturn = unit.UnitAiMgr.RotateBeforeCastSkill(m_dwTargetUnitID, false, false, 0) ? 1 : 0;

		return true;
	}

	public override CActionBase CreateCopy()
	{
		return new RotateToAttackTarget();
	}

	public override string GetActionName()
	{
		return "RotateToAttackTarget";
	}

	protected override bool _DefineParam(CStringTable roStringTable)
	{
		// The only parameter is the target unit ID.
		if (!this.DEFINE_NUMBER_PARAM(out this.m_dwTargetUnitID)) return false;

		return true;
	}
}
/// <summary>
/// Copies the AI manager's target selection result straight into m_dReturn without converting a
/// bool.
/// </summary>
public class SelectAttackTarget : CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		GameCore.CUnit unit = pAiUnit as GameCore.CUnit;

		this.m_dReturn = unit.UnitAiMgr.SelectAttackTarget();

		return true;
	}

	public override CActionBase CreateCopy()
	{
		return new SelectAttackTarget();
	}

	public override string GetActionName()
	{
		return "SelectAttackTarget";
	}
	protected override bool _DefineParam(CStringTable roStringTable) { return true; }
};
/// <summary>
/// Stores the result of SelectClosestBattleNpc called with false.
/// </summary>
public class SelectClosestBattleNpc : CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		GameCore.CUnit unit = pAiUnit as GameCore.CUnit;
		this.m_dReturn = unit.UnitAiMgr.SelectClosestBattleNpc(false);
		return true;
	}

	public override CActionBase CreateCopy()
	{
		return new SelectClosestBattleNpc();
	}

	public override string GetActionName()
	{
		return "SelectClosestBattleNpc";
	}
	protected override bool _DefineParam(CStringTable roStringTable) { return true; }
};
/// <summary>
/// Picks a move destination for a skill and target, storing 1 or 0.
/// </summary>
public class SelectMoveDestPosBySkill : CUserAction
{
	int m_nSkillID = 0;
	uint m_dwTargerUnitID = 0;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		GameCore.CUnit unit = pAiUnit as GameCore.CUnit;

		m_dReturn = unit.UnitAiMgr.SelectMoveDestBySkill(m_nSkillID, m_dwTargerUnitID) ? 1 : 0;

		return true;
	}

	public override CActionBase CreateCopy()
	{
		return new SelectMoveDestPosBySkill();
	}

	public override string GetActionName()
	{
		return "SelectMoveDestPosBySkill";
	}

	/// <summary>
	/// Parameters are read in order: the skill ID first, then the target unit ID.
	/// </summary>
	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if (!this.DEFINE_NUMBER_PARAM(out this.m_nSkillID)) return false;

		if (!this.DEFINE_NUMBER_PARAM(out this.m_dwTargerUnitID)) return false;

		return true;
	}
}
/// <summary>
/// Stores the AI manager's skill choice directly in m_dReturn.
/// </summary>
public class SelectSkill : CUserAction
{
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		GameCore.CUnit unit = pAiUnit as GameCore.CUnit;

		this.m_dReturn = unit.UnitAiMgr.SelectSkill();

		return true;
	}

	public override CActionBase CreateCopy()
	{
		return new SelectSkill();
	}

	public override string GetActionName()
	{
		return "SelectSkill";
	}
	protected override bool _DefineParam(CStringTable roStringTable) { return true; }
};
/// <summary>
/// Marks the configured target ID as attacked; m_dReturn is left as it was, and _Execute always
/// returns true.
/// </summary>
public class SetHasAttacked : CUserAction
{
	uint m_dwTargerUnitID = 0;
	protected override bool _Execute(IAiUnit pAiUnit)
	{
		GameCore.CUnit unit = pAiUnit as GameCore.CUnit;

		unit.UnitAiMgr.SetHasAttacked(m_dwTargerUnitID);

		return true;
	}

	public override CActionBase CreateCopy()
	{
		return new SetHasAttacked();
	}

	public override string GetActionName()
	{
		return "SetHasAttacked";
	}

	protected override bool _DefineParam(CStringTable roStringTable)
	{
		if (!this.DEFINE_NUMBER_PARAM(out this.m_dwTargerUnitID)) return false;

		return true;
	}
}

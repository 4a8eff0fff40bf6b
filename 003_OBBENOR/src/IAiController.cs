/*
 * Defines what callers of the AI system can do. Init loads an AI list file and takes a timer
 * manager plus Lua and AI callbacks. CreateAi builds a named AI for a unit and returns the UInt32
 * id that every per-AI method takes. The rest start, stop, pause and resume AIs, fire named
 * events, and debug them by watching and changing named variables and setting line breakpoints.
 */
using System;

namespace OBBENOR
{
	/// <summary>
	/// The AI controller as its callers see it; AI.CreateAiController hands out a CAiController.
	/// </summary>
	public abstract class IAiController
	{
		public abstract bool RegisterAction(CActionBase pActionBase);
		public abstract bool RegisterCondition(CConditionBase pConditionBase);
		public abstract void UnInit();
		public abstract bool Init(string strAiListFileName, CTimerMgr pTimerMgr, ILuaCallBack pLuaCallBack, IAiCallBack pAiCallBack);
		public abstract UInt32 CreateAi(string rstrAiName, IAiUnit pAiUnit);
		public abstract bool RemoveAi(UInt32 dwID);
		public abstract bool AddWatchVariable(UInt32 dwID, string rstrVaribaleName);
		public abstract bool RemoveWatchVariable(UInt32 dwID, string rstrVaribaleName);
		public abstract bool WatchVariable(UInt32 dwID, string rstrVaribaleName, out double rdValue);
		public abstract bool ModifyVariable(UInt32 dwID, string rstrVaribaleName, double dValue);
		public abstract bool PrintWatchVariable(UInt32 dwID);
		public abstract bool AddBreakPointStatement(UInt32 dwID, UInt32 dwLineNum);
		public abstract bool RemoveBreakPointStatement(UInt32 dwID, UInt32 dwLineNum);
		public abstract bool ClearBreakPointStatement(UInt32 dwID);
		public abstract bool Pause(UInt32 dwID);
		public abstract bool Resume(UInt32 dwID);
		public abstract bool Start(UInt32 dwID);
		public abstract bool Stop(UInt32 dwID);
		public abstract void SetIsDebug(UInt32 dwID, bool bIsDebug);
		public abstract bool FireEvent(UInt32 dwID, string rstrEvent);
		public abstract void SetFileReader(IFileReader pFileReader);
	}
}

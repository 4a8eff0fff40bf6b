/*
 * Wraps one applied Buff on an owner unit, exposing who added it, its level, duration, remaining
 * time, BuffList and Runtime. Start, Stop and Reset drive it, and four events report starting,
 * started, stopped and reset.
 */
using System;
using core.script;
using core.trigger;
using GameCore;

namespace core.buff
{
	public interface IBuffWrapper
	{
		CUnit AddByUnit
		{
			get;
		}

		uint AddByUnitID
		{
			get;
		}

		Buff Buff
		{
			get;
		}

		BuffList BuffList
		{
			get;
		}

		uint Duration
		{
			get;
		}

		bool IsRunning
		{
			get;
		}

		uint LeftTime
		{
			get;
		}

		ushort Level
		{
			get;
		}

		CUnit Owner
		{
			get;
		}

		Runtime Runtime
		{
			get;
		}

		bool Resetting
		{
			get;
		}

		EBuffSource SourceType
		{
			get;
		}

		void Start();

		void Stop();

		void Reset(ushort oldLevel, ushort newLevel);

		void InstallTrigger(Trigger trigger);

		event Action<IBuffWrapper> OnBuffStarted;
		event Action<IBuffWrapper> OnBuffStarting;
		event Action<IBuffWrapper> OnBuffStopped;
		event Action<IBuffWrapper> OnBuffResetted;
	}
}

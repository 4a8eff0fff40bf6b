/*
 * Removes a unit from its scene, deferring the removal when the unit is busy. Nothing happens
 * during the server stage of a cast or when the unit has no scene. If the unit is the caster of
 * the current cast, removal is chained as a child step of that process. If it owns the current
 * buff, removal is attached as a separate process. Otherwise it is removed at once.
 */
using System;
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.unit;
using core.skill;
using core.buff;
using core.process;

namespace core.script.function
{
	[Document(Name = "DismissUnit", Prototype = "DismissUnit(var $unit)",
		Description = "销毁对象",
		Parameters = "unit: 要销毁的对象",
		Example = "DismissUnit($caster)")]
	public class DismissUnit : IFunction
	{
		IExpression[] parameters;

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
			{
				return false;
			}

			this.parameters = parameters;
			return true;
		}

		#region IExpression Members

		public object Value
		{
			// Reading Value throws NotImplementedException, so this call produces no result.
			get { throw new NotImplementedException(); }
		}

		#endregion

		#region IStatement Members

		public void Execute(Runtime rt)
		{
			Process currProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// During the server stage of a CastSkillProcess no unit is removed.
			if (currProcess is CastSkillProcess && (currProcess as CastSkillProcess).Stage == core.skill.SkillSource.Server)
			{
				return;
			}

			CUnit unit;
			rt.GetParam(parameters[0], out unit);

			IBuffWrapper buff;
			ActionProcess action;

			if (unit != null && unit.Scene != null)
			{
				currProcess = unit.Core.ProcessManager.CurrentProcess;
				// When the unit is the caster of the running cast, removal is chained after the
				// cast so the cast is not cut off mid-step.
				if (currProcess != null && currProcess is CastSkillProcess && object.ReferenceEquals((currProcess as CastSkillProcess).Caster, unit))
				{
					//技能效果时销毁对象
					currProcess.FormChain();
					currProcess.Child = new ActionProcess(() =>
					{
						// Checked again because the unit may already have left its scene before
						// the chained step runs.
						if (unit != null && unit.Scene != null)
						{
							unit.Scene.RemoveUnit(unit.UnitID);
						}
					});
					currProcess.Succeed();
				}
				else
				{
					buff = unit.Core.BuffManager.CurrentBuff;
					// A unit that owns the buff now running is removed later by a separate
					// ActionProcess, not while that buff's code is still executing.
					if (buff != null && object.ReferenceEquals(buff.Owner, unit))
					{
						action = new ActionProcess(() =>
						{
							if (unit != null && unit.Scene != null)
							{
								unit.Scene.RemoveUnit(unit.UnitID);
							}
						}
						);
						unit.Core.ProcessManager.Attach(action);
					}
					else
					{
						// Units not involved in the current cast or buff are removed immediately.
						unit.Scene.RemoveUnit(unit.UnitID);
					}
				}
			}
		}

		#endregion
	}
}

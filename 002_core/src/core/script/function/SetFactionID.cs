/*
 * Undoable script function that overrides a unit's faction ID. Do stores the unit in a field and
 * assigns the new ID. Undo calls ResetFactionID on that unit instead of restoring a saved value.
 * Clone copies only the unit, and Value is not implemented.
 */
using System;
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;
using core.skill;
using core.buff;
using System.Xml.Serialization;

namespace core.script.function
{
	/// <summary>
	/// 设置阵营ID，需判空
	/// </summary>
	[Document(Name = "SetFactionID", Prototype = "SetFactionID(var $unit, var $factionID)",
		Description = "设置目标的阵营ID",
		Parameters = "unit: 目标，factionID: 阵营ID",
		Example = "SetFactionID($target, GetFactionID($caster)+100)")]
	public class SetFactionID : UndoableFunction
	{
		#region IExpression 成员
		public override void Do(Runtime rt)
		{
			core.process.Process cur = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// During the server stage of a skill cast the faction is not changed and the unit
			// field is not updated.
			if (cur is CastSkillProcess && (cur as CastSkillProcess).Stage == SkillSource.Server)
				return;

			rt.GetParam(parameters[0], out unit);
			if (unit != null)
			{
				ushort fac;
				// The faction ID is read as a ushort, the type FactionID is assigned from.
				rt.GetParam(parameters[1], out fac);
				unit.FactionID = fac;
			}
		}

		public override void Undo(Runtime rt)
		{
			if (unit != null)
			{
				unit.ResetFactionID();
			}
		}

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}

		public override object Value
		{
			get { throw new NotImplementedException(); }
		}

		public override object Clone()
		{
			return new SetFactionID() { unit = this.unit };
		}
		#endregion
		private IExpression[] parameters;
		private GameCore.CUnit unit;
	}
}

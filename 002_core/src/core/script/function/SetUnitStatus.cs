/*
 * Undoable script function that switches one EUnitStatus flag on a unit's UnitStatus component and
 * records who made the change. Do saves the component, the status, the value and the changer ID in
 * fields. Undo writes the opposite value with the same changer ID, so a Do with false is undone by
 * setting true. Clone copies these four fields, and Value is not implemented.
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
	/// 设置目标状态
	/// </summary>
	[Document(Name = "SetUnitStatus", Prototype = "SetUnitStatus(var $unit, var $status, var $changerID, [value])",
		Description = "设置目标状态", Parameters = "unit: 目标，status: EUnitStatus状态类型, changerID: 设置者的ID，value: [可选]状态的值，默认true，取消状态填false",
		Example = "SetUnitStatus($target, EUnitStatus.Stun, GetUnitID($caster), true)")]
	public class SetUnitStatus : UndoableFunction
	{
		#region IExpression 成员
		/// <summary>
		/// Skipped during the Server stage of a cast. Like the other functions, unit is
		/// checked for null here before GetComponent.
		/// </summary>
		public override void Do(Runtime rt)
		{
			core.process.Process cur = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (cur is CastSkillProcess && (cur as CastSkillProcess).Stage == SkillSource.Server)
				return;

			CUnit unit;
			rt.GetParam(parameters[0], out unit);
			rt.GetParam(parameters[1], out status);
			rt.GetParam(parameters[2], out changerID);
			// unitStatus is assigned again on every Do that gets past the server-stage check, so a
			// failed lookup leaves it null and Undo then does nothing.
			unitStatus = unit != null ? unit.GetComponent(EUnitComponentType.Status) as UnitStatus : null;
			if (unitStatus != null)
			{
				// The value defaults to true and is read from the fourth argument only when there
				// is one.
				value = true;
				if(parameters.Length >= 4)
					rt.GetParam(parameters[3], out value);

				// ChangerID is assigned before the status is written, in Do and in Undo alike.
				unitStatus.ChangerID = changerID;
				unitStatus[status] = value;
			}
		}

		public override void Undo(Runtime rt)
		{
			// 后续状态会有叠加，如果不是最后一个叠加的话，关闭状态数值不对
			if (unitStatus != null)
			{
				unitStatus.ChangerID = changerID;
				unitStatus[status] = !value;
			}
		}

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3 && parameters.Length != 4)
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
			return new SetUnitStatus() { unitStatus = this.unitStatus, status = this.status, value = this.value, changerID = this.changerID };
		}
		#endregion
		private IExpression[] parameters;
		private bool value;
		private UnitStatus unitStatus;
		private EUnitStatus status;
		private uint changerID;
	}
}

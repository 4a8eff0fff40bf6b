/*
 * Undoable script function that moves one fence (a segment upper bound) of a unit's segmental
 * attribute to the fence before it plus a given amount, and puts the old fence back on undo. Do
 * resolves the unit, the attribute type and the SegmentalAttribute into fields and records the old
 * and new fence values. Undo uses these to swap the fence back and then clamps tolerance to its
 * maximum. Clone copies the recorded state so the copy can undo the change, and Value is not
 * implemented.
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
	/// 设置目标的下一段耐受上线为当前上限+指定数值
	/// </summary>
	[Document(Name = "SetAttributeFence", Prototype = "SetAttributeFence(var $unit, var $attr, var $index, var $fence)",
		Description = "修改属性分段上限",
		Parameters = "unit：被修改的对象，attr：被修改的属性（目前只有耐受值），index：要修改的段数，fence：该段上限值",
		Example = "SetAttributeFence($caster, EAttribute.ATTR_TOLERANCE, 1, 100)")]
	public class SetAttributeFence : UndoableFunction
	{
		#region IExpression 成员

		public override void Do(Runtime rt)
		{
			core.process.Process cur = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// During the server stage of a skill cast nothing is changed.
			if (cur is CastSkillProcess && (cur as CastSkillProcess).Stage == SkillSource.Server)
				return;

			//设置目标属性的下一段的上限
			rt.GetParam(parameters[0], out unit);
			if (unit != null)
			{
				core.unit.IAttributes attrs = unit.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes;
				if (attrs != null)
				{
					rt.GetParam(parameters[1], out attrType);
					sa = attrs.GetSegmentalAttribute(attrType);
					if (sa != null)
					{
						int index;
						rt.GetParam(parameters[2], out index);

						// The index must be at least 1, so index - 1 exists, and below
						// Fences.Count. Example: fences [0, 100], index 1 and fence argument 50
						// give newFence 0 + 50 = 50, which replaces 100. An index outside this
						// range clears sa, so Undo does nothing.
						if (index > 0 && sa.Fences.Count > index)
						{
							oldFence = sa.Fences[index];
							int lastFence = sa.Fences[index - 1];
							int addFence;
							rt.GetParam(parameters[3], out addFence);

							newFence = lastFence + addFence;
							sa.SetFence(index, newFence);
						}
						else
							sa = null;
					}
				}
			}
		}

		public override void Undo(Runtime rt)
		{
			if (sa != null)
			{
				// Undo removes the fence by its value, newFence, and adds oldFence back, rather
				// than setting it at the index.
				sa.RemoveFence(newFence);
				sa.AddFence(oldFence);

				// 修改上限之后，耐受值可能会自动设置为上限，这边就需要设置一下
				// 比如：上限0(0-100,100-*), 耐受不为0，使用技能将上线提升到50，此时耐受降低为50，等到技能结束之后如果不设置，数值就会偏高了
				core.unit.IAttributes attrs = unit.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes;
				// Only tolerance is clamped; other attribute types keep whatever value they have
				// after the fence is restored.
				if (attrs != null &&
					attrType == EAttribute.ATTR_TOLERANCE &&
					attrs[EAttribute.ATTR_TOLERANCE] > attrs[EAttribute.ATTR_MAX_TOLERANCE])
					attrs[EAttribute.ATTR_TOLERANCE] = attrs[EAttribute.ATTR_MAX_TOLERANCE];
			}
		}

		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 4)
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
			return new SetAttributeFence() { unit = this.unit, attrType = this.attrType,
				sa = this.sa, newFence = this.newFence, oldFence = this.oldFence };
		}

		#endregion
		private IExpression[] parameters;
		private GameCore.CUnit unit;
		private EAttribute attrType;
		private SegmentalAttribute sa;
		private int newFence, oldFence;
	}
}

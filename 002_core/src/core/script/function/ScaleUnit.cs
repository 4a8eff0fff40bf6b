/*
 * Undoable script function that changes the scale of a unit's bounding box and restores it later.
 * Do keeps the BoundingBox component and its previous scale in fields, Undo writes that scale
 * back, and Clone copies those two fields so the copy can reverse the same change. Value reports
 * the box radius after scaling, or 0 when no box has been found.
 */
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
	/// 缩放开关，改模型大小
	/// </summary>
	[Document(Name = "ScaleUnit", Prototype = "ScaleUnit(var $unit, var $scale)",
		Description = "缩放模型", Return = "模型半径",
		Parameters = "unit: 目标，scale: 缩放系数",
		Example = "ScaleUnit($caster, 1.2")]
	public class ScaleUnit : UndoableFunction
	{
		#region IExpression 成员
		public override void Do(Runtime rt)
		{
			core.process.Process cur = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// During the server stage of a skill cast the scale is left alone.
			if (cur is CastSkillProcess && (cur as CastSkillProcess).Stage == SkillSource.Server)
				return;

			CUnit unit;
			rt.GetParam(parameters[0], out unit);
            if (unit != null)
            {
                bbox = unit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
                if (bbox != null)
                {
                    float scale = 1.0f;
                    rt.GetParam(parameters[1], out scale);
                    // The old scale is read before the new one is written, so Undo can put it
                    // back.
                    oldScale = bbox.Scale;
                    bbox.Scale = scale;
                }
            }
		}

		public override void Undo(Runtime rt)
		{
            // Undo acts only on a box recorded by Do; without one it does nothing.
            if (bbox != null)
                bbox.Scale = oldScale;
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
			get { return bbox == null ? 0.0f : bbox.Radius; }
		}

		public override object Clone()
		{
			return new ScaleUnit() { bbox = this.bbox, oldScale = this.oldScale };
		}
		#endregion
		private IExpression[] parameters;
		private BoundingBox bbox;
		private float oldScale;
	}
}

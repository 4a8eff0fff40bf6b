/*
 * Undoable script function that makes a unit immune to a buff type. Do finds the unit's BuffList,
 * reads the type as a uint and adds it to the list's immune types, keeping both the list and the
 * type. Undo removes that same type from that same list. Value is always null.
 */
using core.buff;
using core.script.expression;
using core.script.statement;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "ImmunizeBuffType",
        Prototype = "ImmunizeBuffType(var $unit, var $type)",
        Description = "免疫buff类型",
        Parameters = "unit: 被添加的目标，type: buff类型",
        Example = "ImmunizeBuffType($target, 1")]
    public class ImmunizeBuffType : UndoableFunction
    {
        private IExpression[] parameters;
        private BuffList bl;
        private uint type;

        public override void Do(Runtime rt)
        {
            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
            {
                bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (bl != null)
                {
                    rt.GetParam(parameters[1], out type);
                    bl.AddImmuneBuffType(type);
                }
            }
        }

        public override void Undo(Runtime rt)
        {
            // Undo acts only when Do has stored a BuffList. When Do found a unit without one, bl
            // is null and nothing is removed.
            if (bl != null)
                bl.RemoveImmuneBuffType(type);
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
            get { return null; }
        }

        public override object Clone()
        {
            // The copy carries the stored list and type, which are all its Undo reads, so it
            // removes the immunity this instance added.
            return new ImmunizeBuffType() { bl = bl, type = type };
        }
    }
}

/*
 * Undoable script function that adds a new upper fence to a segmented attribute of a unit and
 * removes it again on undo. Do reads the unit and attribute type, takes the segmented attribute's
 * last fence, and adds a fence that many points higher. The unit, segmented attribute, type and
 * new fence are kept in fields so Undo can remove exactly that fence. Do returns early during a
 * cast's server stage or when the unit, its attribute component or the segmented attribute is
 * missing.
 */
using System;

using System.Linq;
using core.script.statement;
using core.script.expression;
using core.unit;

namespace core.script.function
{
    [Document(Name = "AddAttributeFence",
        Prototype = "AddAttributeFence(var $unit, var $attr, var $fence)",
        Description = "增加属性分段",
        Parameters = "unit：被修改的对象，attr：被修改的属性（目前只有耐受值），fence：该段上限值",
        Example = "AddAttributeFence($caster, EAttribute.ATTR_TOLERANCE, 100)")]
    public class AddAttributeFence : UndoableFunction
    {
        IExpression[] parameters;

        GameCore.CUnit unit;
        SegmentalAttribute sa;
        int newFence;
        EAttribute attrType;

        public override void Do(Runtime rt)
        {
            // 判断技能的状态，如果是施法中，就等执行完成才处理
            var p = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (p is core.process.CastSkillProcess)
            {
                if ((p as core.process.CastSkillProcess).Stage == core.skill.SkillSource.Server) // 战斗阶段不执行
                {
                    return;
                }
            }

            rt.GetParam<GameCore.CUnit>(parameters[0], out this.unit);
            if (this.unit != null)
            {
                IAttributes currentTarget = this.unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                if (currentTarget != null)
                {
                    rt.GetParam<EAttribute>(parameters[1], out attrType);
                    
                    sa = currentTarget.GetSegmentalAttribute(attrType);
                    if (sa != null)
                    {
                        // The new fence is relative to the last one; for example, a last fence of
                        // 200 with value 50 adds a fence at 250.
                        int oldFence = sa.Fences.Last();
                        int value;
                        rt.GetParam<int>(parameters[2], out value);
                        newFence = oldFence + value;
                        sa.AddFence(newFence);
                    }
                }
            }
        }

        public override void Undo(Runtime rt)
        {
            // Undo acts only when Do reached a segmented attribute.
            if (sa != null)
            {
                sa.RemoveFence(newFence);

                // 此逻辑只能供DebuffMonster使用
                IAttributes currentTarget = this.unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
                // Removing the fence can leave tolerance above its maximum, so it is clamped; for
                // example, tolerance 250 with maximum 200 becomes 200.
                if (currentTarget != null && 
                    attrType == EAttribute.ATTR_TOLERANCE && 
                    currentTarget[EAttribute.ATTR_TOLERANCE] > currentTarget[EAttribute.ATTR_MAX_TOLERANCE])
                {
                    currentTarget[EAttribute.ATTR_TOLERANCE] = currentTarget[EAttribute.ATTR_MAX_TOLERANCE];
                }
            }
        }

        /// <summary>
        /// Exactly three arguments are required: unit, attribute and fence increment. Any other
        /// count fails Init.
        /// </summary>
        public override bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public override object Value
        {
            // This function has no result, and reading Value throws NotImplementedException, so
            // scripts can use it only as a statement.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// The copy shares the unit, segmented attribute, type and fence recorded by Do, so Undo on
        /// the copy removes the same fence.
        /// </summary>
        public override object Clone()
        {
            return new AddAttributeFence()
            {
                unit = this.unit,
                sa = this.sa,
                attrType = this.attrType,
                newFence = this.newFence
            };
        }
    }
}

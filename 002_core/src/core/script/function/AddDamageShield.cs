/*
 * Undoable script function that gives a unit a damage-absorbing shield and removes that shield on
 * undo. Do reads the unit, shield type, absorb rate, absorb cap, hit cap, owning buff and an
 * optional message flag. It then asks the unit's damage shield component to add the shield. The
 * component, shield and type are kept so Undo can remove that shield from that type. Value returns
 * the added shield, or null when nothing was added.
 */
using core.script.statement;
using core.unit;
using core.buff;
using core.script.expression;

namespace core.script.function
{
    /// <summary>
    /// 增加吸收伤害盾函数
    /// </summary>
    [Document(Name = "AddDamageShield",
        Prototype = "AddDamageShield(var $unit, var $type, var $absortRate, var $maxAbsort, var $maxCount, var $buff, var $showMsg)",
        Description = "添加吸收伤害盾",
        Parameters = "unit: 目标， type: EShieldType伤害盾类型，absortRate: 吸收率，maxAbsort: 最大吸收伤害（-1表示无上限），maxCount: 最大吸收次数（-1表示无上限），$buff: 当前buff对象，当吸收盾消失时该buff会终止，如果在技能中使用这个函数，可以填写null，$showMsg: 是否显示吸收消息",
        Example = "AddDamageShield($caster, EShieldType.Physical, 0.2, 10000, 10, $buff, EShowMessage.Yes)")]
    public class AddDamageShield : UndoableFunction
    {
        /// <summary>
        /// 参数集
        /// </summary>
        IExpression[] parameters;

        DamageShield damageShield;
        DamageShield.Shield shield;
        EShieldType type;

        public override void Do(Runtime rt)
        {
            // Reset first so that an early return leaves Value null and makes Undo skip the
            // removal.
            shield = null;
            GameCore.CUnit unit;
            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);

            if (unit != null)
            {
                // A unit without a damage shield component gets no shield, and Value stays null.
                damageShield = unit.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
                if (damageShield == null)
                {
                    return;
                }

                rt.GetParam<EShieldType>(parameters[1], out type);
                double rate;
                rt.GetParam<double>(parameters[2], out rate);
                int maxAbsort;
                rt.GetParam<int>(parameters[3], out maxAbsort);
                int maxCount;
                rt.GetParam<int>(parameters[4], out maxCount);
                IBuffWrapper buffWrapper;
                rt.GetParam<IBuffWrapper>(parameters[5], out buffWrapper);

                EShowMessage showMsg = EShowMessage.No;
                // The seventh argument is optional; with six arguments showMsg stays
                // EShowMessage.No.
                if (parameters.Length >= 7)
                {
                    rt.GetParam<EShowMessage>(parameters[6], out showMsg);
                }

                shield = damageShield.AddShield(type, rate, maxAbsort, maxCount, showMsg, buffWrapper);
            }         
        }

        public override void Undo(Runtime rt)
        {
            if (damageShield != null && shield != null)
            {
                damageShield.RemoveShield(type, shield);
            }
        }

        public override bool Init(IExpression[] parameters)
        {
            // Six or seven arguments are accepted, matching the optional message flag.
            if (parameters.Length < 6 || parameters.Length > 7)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public override object Value
        {
            get { return shield; }
        }

        /// <summary>
        /// The copy holds the component, shield and type recorded by Do, so Undo on it removes the
        /// same shield.
        /// </summary>
        public override object Clone()
        {
            return new AddDamageShield()
            {
                damageShield = this.damageShield,
                shield = this.shield,
                type = this.type
            };
        }
    }
}

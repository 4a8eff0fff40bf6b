/*
 * Script function that asks a unit's BuffList component to remove buffs by ID. Execute skips the
 * work during a server-stage skill cast, then resolves the unit and the ID and hands the ID to the
 * component; Value is always null.
 */
using core.script.expression;
using core.unit;
using core.buff;
using GameCore;
using core.process;
using core.skill;

namespace core.script.function
{
    [Document(
        Name = "RemoveBuffID",
        Prototype = "RemoveBuffID(var $unit, var $buffid)",
        Description = "删除目标身上某个ID的buff",
        Parameters = "unit: 目标, buffid: buff的ID",
        Example = "RemoveBuffID($target, 1)")]
    public class RemoveBuffID : IFunction
    {
        private IExpression[] parameters;

        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { return null; }
        }

        public void Execute(Runtime rt)
        {
            Process p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            // While the core's current process is a CastSkillProcess at the Server stage the call
            // does nothing; any other process, or none, lets the removal run.
            if (p is CastSkillProcess && (p as CastSkillProcess).Stage ==
                SkillSource.Server)
            {
                return;
            }

            CUnit unit;
            rt.GetParam(parameters[0], out unit);

            if (unit == null)
            {
                return;
            }

            ushort buffID;
            // The ID is read as a ushort only after the null check; a unit without a BuffList
            // component is left untouched.
            rt.GetParam(parameters[1], out buffID);

            BuffList list = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;

            if (list != null)
            {
                list.RemoveBuffID(buffID);
            }
        }

        #endregion
    }
}

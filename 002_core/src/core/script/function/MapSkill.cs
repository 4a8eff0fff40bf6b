/*
 * Undoable script function that remaps a unit's skill ID oldID to newID through its LearnedSkill
 * component. Do skips the change entirely while the current process is a skill cast in the Server
 * stage. Otherwise it reads the unit, keeps its LearnedSkill and both IDs, and calls MapSkill.
 * Undo calls UnmapSkill with the stored oldID. Value is always null.
 */
using core.process;
using core.script.expression;
using core.script.statement;
using core.skill;
using core.unit;

namespace core.script.function
{
    [Document(
        Name = "MapSkill",
        Prototype = "MapSkill(var $unit, var $oldID, var $newID)",
        Description = "修改目标的技能映射关系",
        Parameters = "unit：需要设置的目标，oldID：映射的旧技能ID，newID：映射的新技能ID",
        Example = "MapSkill($caster, 100, 200)")]
    public class MapSkill : UndoableFunction
    {
        private IExpression[] parameters;
        private LearnedSkill ls;
        private ushort oldID;
        private ushort newID;

        public override bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
                return false;

            this.parameters = parameters;
            return true;
        }

        public override object Value
        {
            get { return null; }
        }

        public override void Do(Runtime rt)
        {
            Process process = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            CastSkillProcess castProcess = process as CastSkillProcess;
            // In this case no mapping is made, and ls, oldID and newID are left as they were.
            if (castProcess != null && castProcess.Stage == SkillSource.Server)
                return;

            GameCore.CUnit unit;
            rt.GetParam(parameters[0], out unit);
            if (unit != null)
            {
                ls = unit.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
                if (ls != null)
                {
                    // Both IDs are read as ushort; for example, MapSkill($caster, 100, 200) maps
                    // skill 100 to skill 200.
                    rt.GetParam(parameters[1], out oldID);
                    rt.GetParam(parameters[2], out newID);
                    ls.MapSkill(oldID, newID);
                }
            }
        }

        public override void Undo(Runtime rt)
        {
            // Undo needs only oldID. ls is null when Do found a unit without a LearnedSkill
            // component.
            if (ls != null)
                ls.UnmapSkill(oldID);
        }

        public override object Clone()
        {
            // The copy takes the stored component and oldID, which are the only fields its Undo
            // reads.
            return new MapSkill() { ls = ls, oldID = oldID };
        }
    }
}

/*
 * Script function that adds a buff to a unit and exposes the resulting buff wrapper as its value.
 * Init requires six argument expressions. Execute clears the previous result and skips work during
 * a cast's server stage or for a null unit. It then reads the buff ID, level, adder ID, source
 * type and source ID through the runtime and passes them to the unit's buff list. Init and Execute
 * are virtual and may be overridden.
 */
using core.buff;
using core.unit;
using core.script.statement;
using core.script.expression;
using GameCore;
using core.process;
using core.skill;

namespace core.script.function
{
    [Document(Name = "AddBuff",
        Prototype = "AddBuff(var $unit, var $buffid, var $bufflevel, var $addByUnitID, var $sourceType, var $sourceID)",
        Description = "添加Buff，参数比较多，SkillFunction里面有两个封装的函数：AddBuffBySkill和AddBuffByBuff",
        Return = "Buff对象",
        Parameters = "unit: 被添加的目标，buffid: Buff的ID，bufflevel: Buff的等级，addByUnitID：添加者的ID，sourceType: 来源类型，sourceID: 来源的ID", 
        Example = "AddBuff($unit, 1, 1, GetUnitID($unit), EBuffSource.Skill, GetSkillID())")]
    public class AddBuff : IFunction, IExpression, IStatement
    {
        
        /// <summary>
        /// 参数集
        /// </summary>
        IExpression[] parameters;

        /// <summary>
        /// 增加的Buff对象，用于设置返回值
        /// </summary>
        IBuffWrapper bw;

        /// <summary>
        /// 初始化函数参数集
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public virtual bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 6)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        /// <summary>
        /// 获取函数值
        /// </summary>
        public object Value
        {
            get { return bw; }
        }

        /// <summary>
        /// 执行函数
        /// </summary>
        /// <param name="rt"></param>
        public virtual void Execute(Runtime rt)
        {
            // Cleared first so that every early return leaves Value null instead of a buff from an
            // earlier call.
            bw = null;

            // 战斗阶段不执行加BUFF
            var p = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (p is CastSkillProcess)
            {
                if ((p as CastSkillProcess).Stage == SkillSource.Server)
                {
                    return;
                }
            }
            
            // 获取被添加的Unit
            GameCore.CUnit unit = null;

            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
            if (unit == null)
            {
                return;
            }

            // The ID and level are read as ushort and the adder and source IDs as uint, so script
            // values must convert to these types.
            ushort buffID;
            rt.GetParam<ushort>(parameters[1], out buffID);

            ushort buffLevel;
            rt.GetParam<ushort>(parameters[2], out buffLevel);

            uint addByUnitID;
            rt.GetParam<uint>(parameters[3], out addByUnitID);

            EBuffSource sourceType;
            rt.GetParam<EBuffSource>(parameters[4], out sourceType);

            uint sourceID;
            rt.GetParam<uint>(parameters[5], out sourceID);

            // A unit without a buff list component gets no buff, and Value stays null.
            BuffList bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
            if (bl != null)
            {
                bw = bl.AddBuff(buffID, buffLevel, addByUnitID, sourceType, sourceID);    
            }
        }
    }
}

/*
 * Script function that creates a unit from a template ID, places it in the scene and returns it
 * through Value. Execute passes the caster and the attribute source to CreateUnit, adds the unit
 * at the given position and direction, and sets its faction and original faction. It then resets
 * the unit's learned skills to a level taken from the running skill cast or, when there is no
 * current process, from the current buff.
 */
using System.Collections.Generic;
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;
using core.skill;
using core.buff;

namespace core.script.function
{
	/// <summary>
	/// 召唤目标
	/// </summary>
	[Document(Name = "SummonUnit", Prototype = "SummonUnit(var $tid, var $pos, var $dir, var $caster, var $factionID, var $attrFrom)",
		Description = "召唤NPC或侠客", Return = "创建出来的Unit对象",
		Parameters = "tid: NPC的模板ID，pos：子弹初始位置，dir：子弹初始方向，$caster：施法者，factionID：NPC的阵营ID，attrFrom：属性来源（EAttributeFrom枚举，默认来自表格）",
		Example = "SummonUnit(10001, GetUnitPos($caster), GetUnitDirection($caster), $caster, GetFactionID($caster)+100, EAttributeFrom.Table)")]
	public class SummonUnit : IFunction
	{
		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 5 && parameters.Length != 6)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			// Cleared first, so Value is null after any early return, including the server stage
			// of a cast and a null caster.
			npc = null;

			core.process.Process cur = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (cur is CastSkillProcess && (cur as CastSkillProcess).Stage == SkillSource.Server)
				return;

			uint tid;
			rt.GetParam(parameters[0], out tid);

			FloatVector3 pos;
			rt.GetParam(parameters[1], out pos);

			float dir;
			rt.GetParam(parameters[2], out dir);

			CUnit caster;
			rt.GetParam(parameters[3], out caster);
			if (caster == null)
				return;

			ushort factionID;
			rt.GetParam(parameters[4], out factionID);

            // Attributes come from the table unless a sixth argument is given.
            EAttributeFrom attrFrom = EAttributeFrom.Table;
            if (parameters.Length >= 6)
                rt.GetParam(parameters[5], out attrFrom);

			npc = caster.Core.UnitFactory.CreateUnit(tid, caster, attrFrom);
			if (npc != null)
			{
                caster.Core.Scene.AddUnit(npc, pos, dir, false);
				npc.FactionID = factionID; // 不要瞬间设置阵营ID，否则下面涉及到阵营ID初始数值会有影响
                // OriginalFactionID gets the same value, so the summoned unit's original faction
                // is the one passed in.
                npc.OriginalFactionID = npc.FactionID;
				// 继承技能等级（主要用于召唤侠客的情况）
				ushort level = 1;
				// The level defaults to 1. A current process that is not a skill cast keeps 1
				// without checking the buff; the buff is consulted only when there is no current
				// process at all.
				if (cur != null)
				{
					CastSkillProcess csp = cur as CastSkillProcess;
					if (csp != null)
						level = csp.SkillLevel;
				}
				else
				{
					IBuffWrapper buffWrapper = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;
					if (buffWrapper != null)
						level = buffWrapper.Level;
				}

				// A unit without a LearnedSkill component keeps its skill levels as created.
				LearnedSkill learnedSkillList = npc.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
				if (learnedSkillList != null)
				{
					SortedDictionary<ushort, ushort> newSkills;
                    SortedDictionary<ushort, ushort> modifiedSkills;
                    learnedSkillList.ResetSkillLevel(level, out newSkills, out modifiedSkills);
				}
			}
		}

		#endregion


		#region IExpression 成员

		public object Value
		{
			get { return npc; }
		}
		#endregion

		private IExpression[] parameters;
		private GameCore.CUnit npc;
	}
}

/*
 * Spawns a bullet unit and starts its AI. Execute does nothing during the server stage of a skill
 * cast. Otherwise it reads up to 13 arguments into defaulted locals and creates the bullet from
 * the caster, then places it in the caster's scene. It configures the bullet AI, teaches the
 * bullet its skill at a level taken from the current cast or buff, sets its faction and starts it.
 * The bullet is kept for Value, which is null whenever Execute returns early.
 */
using System;
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.unit;
using core.skill;
using core.buff;
using core.process;

namespace core.script.function
{
	[Document(Name = "CreateBullet", Prototype = "CreateBullet(var $tid, var $sid, var $pos, var $dir, var $caster, var $target, var $factionID, var $type, var $attackCount, var $timeLimit, var $rangeLimit, var $fid, var $enemyMaxRange)",
	Description = "创建子弹NPC",
	Return = "创建出来的子弹对象",
	Parameters = "tid: NPC的模板ID，sid：子弹到达目的地后释放的技能id，pos：子弹初始位置，dir：子弹初始方向，$caster：施法者，$target：目标，" +
		"factionID：子弹的阵营ID，type: 子弹类型（EBulletActionType），attackCount: 子弹最大攻击次数，timeLimit: 子弹最大生存时间，rangeLimit: 子弹最大攻击距离，" +
		"fid：子弹初始释放的技能ID, enemyMaxRange：子弹在主人附近的攻击距离",
		Example = "CreateBullet(100, 10001, GetUnitPos($caster), GetUnitDirection($caster), $caster, $target, GetFactionID($caster)+100, EBulletActionType.EBAT_POINTDIR, 10, 10000, 500)")]
	public class CreateBullet : IFunction
	{
		private IExpression[] parameters;
		private CUnit bullet;

		public bool Init(IExpression[] parameters)
		{
			// Between 6 and 13 arguments are accepted, one for each of the ref locals passed to
			// GetParams below, in order.
			if(parameters.Length < 6 || parameters.Length > 13)
            {
                return false;
            }

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			// Value is cleared first, so an early return reports no bullet instead of the one from
			// the previous run.
			this.bullet = null;

			Process currProcess = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// During the server stage of a CastSkillProcess no bullet is created.
			if (currProcess is CastSkillProcess && (currProcess as CastSkillProcess).Stage == SkillSource.Server)
			{
				return;
			}
			
			// Every local gets a value first because C# requires ref arguments to be definitely
			// assigned.
			UInt32 npcTemplateID = 0;
			UInt16 skillID = 0;
			FloatVector3 pos = new FloatVector3();
			float dir = 0;
			CUnit caster = null;
			CUnit target = null;
			UInt16 factionID = 0;
			GameCore.EBulletActionType type = GameCore.EBulletActionType.EBAT_TARGET;
			int attackCount = 1;
			float timeLimit = 1.0f * 30303;
			float rangeLimit = 99999.0f;
			UInt16 firstSkillID = 0;
			float enemyMaxRange = 99999.0f;

			rt.GetParams(parameters, ref npcTemplateID, ref skillID, ref pos, ref dir, ref caster, ref target, ref factionID, ref type,
				ref attackCount, ref timeLimit, ref rangeLimit, ref firstSkillID, ref enemyMaxRange);

            // Only target-type bullets need a target; a missing one is logged and no bullet is
            // made.
            if (type == GameCore.EBulletActionType.EBAT_TARGET && target == null)
            {
                CLogProcessor.Instance().LOG_CRI("bullet's target is null");
                return;
            }

			// The timeLimit is scaled by 33 before it reaches the AI; for example, a script value
			// of 10000 becomes 330000.
			timeLimit *= 33;
			
			this.bullet = caster.Core.UnitFactory.CreateBullet(npcTemplateID, caster, GameCore.EAttributeFrom.CopyFromCaster);
			this.bullet.Owner = caster;
			caster.Scene.AddUnit(this.bullet, pos, dir, true);
			this.bullet.UnitAiMgr.BulletAiCtrl.SetBullet(skillID, caster.UnitID, target == null ? 0 : target.UnitID, (GameCore.EBulletActionType)type,
				attackCount, (float)timeLimit, rangeLimit, firstSkillID, enemyMaxRange);

			// The skill level defaults to 1. If the current process is a CastSkillProcess, its
			// SkillLevel is used. If there is no current process, the current buff's Level is used
			// when a buff exists. Any other kind of process keeps 1.
			UInt16 skilllevel = 1;
			if (currProcess != null)
			{
				CastSkillProcess cast = currProcess as CastSkillProcess;
				if (cast != null)
				{
					skilllevel = cast.SkillLevel;
				}
			}
			else
			{
				IBuffWrapper buff = CSingletonCore.Instance().Core.BuffManager.CurrentBuff;
				if (buff != null)
				{
					skilllevel = buff.Level;
				}
			}
			LearnedSkill learnedSkill = this.bullet.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
			if (learnedSkill != null)
			{
				learnedSkill.LearnSkill(skillID, skilllevel);
			}
			this.bullet.FactionID = factionID;
			// The original faction is copied from the faction just set, so both start equal.
			this.bullet.OriginalFactionID = this.bullet.FactionID;
            // The AI is started last, after skill, level and faction are all in place.
            this.bullet.UnitAiMgr.BulletAiCtrl.Start();
		}

		#region IExpression Members

		public object Value
		{
			get { return this.bullet; }
		}

		#endregion
	}
}

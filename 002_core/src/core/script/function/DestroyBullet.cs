/*
 * Kills a bullet unit through its bullet AI. If the bullet is itself the caster of the current
 * CastSkillProcess, the kill is chained as a child step of that process, which is then marked
 * succeeded. Otherwise it happens at once.
 */
using System;
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.unit;
using core.skill;
using core.process;

namespace core.script.function
{
	[Document(Name = "DestroyBullet", Prototype = "DestroyBullet(var $unit)",
		Description = "销毁子弹NPC",
		Parameters = "unit: 子弹对象",
		Example = "CreateBullet($caster)")]
	public class DestroyBullet : IFunction
	{
		IExpression[] parameters;

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
			{
				return false;
			}

			this.parameters = parameters;
			return true;
		}

		#region IExpression Members

		public object Value
		{
			// Reading Value throws NotImplementedException, so this call produces no result.
			get { throw new NotImplementedException(); }
		}

		#endregion

		#region IStatement Members

		public void Execute(Runtime rt)
		{
            CUnit bullet;
			rt.GetParam(parameters[0], out bullet);

			Process currProcess;
			// Units without a bullet AI controller are ignored.
			if (bullet != null && bullet.UnitAiMgr != null && bullet.UnitAiMgr.BulletAiCtrl != null)
			{
				currProcess = bullet.Core.ProcessManager.CurrentProcess;
				// When the bullet is the caster of the running cast, the kill is deferred to a
				// child step rather than done in the middle of the cast.
				if (currProcess != null &&  currProcess is CastSkillProcess && (currProcess as CastSkillProcess).Caster == bullet)
				{
					//技能效果时杀死子弹
					currProcess.FormChain();
					currProcess.Child = new ActionProcess(() =>
					{
						// Checked again because the bullet's AI state may have changed before the
						// chained step runs.
						if (bullet != null && bullet.UnitAiMgr != null && bullet.UnitAiMgr.BulletAiCtrl != null)
						{
							bullet.UnitAiMgr.BulletAiCtrl.KillBullet();
						}
					});
					currProcess.Succeed();
				}
				else
				{
					//buff效果中杀死子弹或遇到杀死buff
					bullet.UnitAiMgr.BulletAiCtrl.KillBullet();
				}
			}
		}

		#endregion
	}
}

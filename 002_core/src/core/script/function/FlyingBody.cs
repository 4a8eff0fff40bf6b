/*
 * Sends a death knock-back notice. Execute reads a caster and a dead body unit, wraps them in a
 * FlyingBodyMessage and posts it through the body's core dispatcher. It skips all of this when the
 * current process is a cast-skill process in its Server stage.
 */
using System;
using core.script.expression;
using GameCore;
using core.unit;
using core.skill;
using core.message;
using core.process;

namespace core.script.function
{
	/// <summary>
	/// 死亡击飞
	/// </summary>
	[Document(
		Name = "FlyingBody",
        Prototype="FlyingBody(var $caster, var $body)",
		Description = "死亡击飞",
		Parameters="caster: 施法者；body: 死亡对象",
		Example = "FlyingBody($caster, $target)")]
	public class FlyingBody : IFunction
	{
		private IExpression[] parameters;

        private CUnit body = null;      //死亡对象

		public bool Init(IExpression[] parameters)
		{
			if( parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}
        public void Execute(Runtime rt)
        {
            Process process = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (process is CastSkillProcess)
            {
                if ((process as CastSkillProcess).Stage == SkillSource.Server)
                {
                    return ;
                }    
            }
            // Cleared here, after the Server-stage check, so Value holds the body read in this
            // run.
            body = null;
			CUnit caster;
			rt.GetParam(parameters[0], out caster);
			rt.GetParam(parameters[1], out body);

			//发消息
			Message msg = new FlyingBodyMessage(caster, body);
			body.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// Returns the body from the last run that got past the stage check.
        /// </summary>
        public Object Value
        {
            get { return body; }
        }
	}
}

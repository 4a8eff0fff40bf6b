/*
 * Script function that rescales the timing of the caster's current cast-skill process by a
 * coefficient over a duration, and does nothing when the caster is null or no skill is being cast.
 */
using core.process;
using core.script.expression;
using GameCore;
using System;

namespace core.script.function
{
    public class ScaleSkillTime : IFunction
    {
        private CUnit caster;
        private double coef;
        private double duration;

        private IExpression[] parameters;

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
        {
            rt.GetParam<CUnit>(parameters[0], out this.caster);
            if (caster == null)
            {
                return;
            }

            CastSkillProcess csProc = caster.Core.ProcessManager.CurrentProcess as CastSkillProcess;
            if (csProc == null)
            {
                return;
            }

            // Coefficient and duration are evaluated only once a cast is found; the duration is
            // truncated to UInt32, so 150.7 becomes 150, and the coefficient is narrowed to float.
            rt.GetParam<double>(parameters[1], out this.coef);
            rt.GetParam<double>(parameters[2], out this.duration);

            csProc.ScaleTime((float)coef, (UInt32)duration);
        }

        public object Value
        {
            get { throw new NotImplementedException(); }
        }
    }
}

/*
 * Runs one script statement against a fixed runtime each time the timer fires; both are captured
 * at construction.
 */
using OBBENOR;
using core.script;
using core.script.statement;

namespace core.skill
{
    public class EffectTimer : CTimer
    {
        private IStatement stmt;
        private Runtime rt;
        public EffectTimer(IStatement stmt, Runtime rt)
        {
            this.stmt = stmt;
            this.rt = rt;
        }

        public override void OnTimer()
        {
            stmt.Execute(rt);
        }
    }
}

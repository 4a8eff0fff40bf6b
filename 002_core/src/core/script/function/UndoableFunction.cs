/*
 * Base class for script functions that can be reversed. Execute runs the subclass's Do and then
 * hands the function to the runtime's Trace, while Undo is left to each subclass.
 */
using GameCore;

namespace core.script.function
{
    public abstract class UndoableFunction : IUndoableFunction
    {
        public abstract void Do(Runtime rt);

        public abstract void Undo(Runtime rt);

        public void Execute(Runtime rt)
        {
            // Trace is called after Do, so it receives the function with the state Do just
            // recorded.
            Do(rt);
            rt.Trace(this);
        }

        public abstract bool Init(core.script.expression.IExpression[] parameters);

        public abstract object Value
        {
            get;
        }

        public abstract object Clone();
    }
}

/*
 * Shared do-nothing statement; the private constructor makes Instance the only object.
 */
namespace core.script.statement
{
    public class NullStatement : IStatement
    {
        private NullStatement() { }

        public void Execute(Runtime rt) { }

        public static IStatement Instance = new NullStatement();
    }
}

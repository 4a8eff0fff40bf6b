/*
 * Holds an ordered list of statements and runs them in sequence against one Runtime, stopping
 * early when a statement sets the break or continue flag; the flags stay set so enclosing loops
 * can act on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace core.script.statement
{
    public class BlockStatement : IStatement
    {
        public int StatementCount { get { return actions.Count; } }

        public IStatement this[int index] {
            get {
                // An out-of-range index returns null rather than throwing.
                if (index >= 0 && index < actions.Count) return actions[index];
                else return null;
            }
        }

        private List<IStatement> actions = new List<IStatement>();

        public BlockStatement()
        {

        }

        public BlockStatement(IStatement action)
        {
            AddStatement(action);
        }

        public BlockStatement(IEnumerable<IStatement> actions)
        {
            AddStatement(actions);
        }

        public void AddStatement(IStatement action)
        {
            // Null is skipped here, so Execute never sees a null added through AddStatement.
            if (action != null) this.actions.Add(action);
        }

        public void AddStatement(IEnumerable<IStatement> actions)
        {
            if (actions != null) this.actions.AddRange(actions);
        }

        public void InsertStatement(int index, IStatement stmt)
        {
            this.actions.Insert(index, stmt);
        }

        public void InsertStatement(int index, IEnumerable<IStatement> stmt)
        {
            this.actions.InsertRange(index, stmt);
        }

        public void RemoveStatement(IStatement action)
        {
            if (action != null) this.actions.Remove(action);
        }

        public void RemoveStatementAt(int index)
        {
            if (this.actions != null && index >= 0 && this.actions.Count > index)
                this.actions.RemoveAt(index);
        }

        /// <summary>
        /// Returns the live list, so changes made through it alter what Execute runs.
        /// </summary>
        public List<IStatement> Statements { get { return this.actions; } }

        public void Execute(Runtime rt)
        {
            foreach (var item in actions)
            {
                item.Execute(rt);
                // For example, with three statements, a break set by the second skips the third;
                // the flag is not cleared here.
                if (rt.Break || rt.Continue) break;
            }
        }
    }
}

/*
 * Holds script variables and undo tracing for the interpreter. Locals live in one 128-slot array
 * split into frames: bp keeps each frame's base and sp the size of the current frame, so
 * EnterScope and LeaveScope must be called in pairs. Globals live in a separate 32-slot array,
 * addressed by offset alone. GetParam and the GetParams overloads run argument expressions on this
 * runtime and convert their results to the requested types. Undoable calls are recorded as clones
 * in nested trace levels, opened by BeginTrace and closed by EndTrace, and can be rolled back one
 * level at a time or all together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.script;
using core.script.expression;
using core.script.function;
using System.Diagnostics;

namespace core.script
{
    public class Runtime : ICloneable
    {
        /// <summary>
        /// Every trace level ever opened, oldest first. Levels stay in this list after EndTrace, so
        /// the parameterless Undo can still roll them back.
        /// </summary>
        LinkedList<Stack<IUndoableFunction>> functionTracer;

        /// <summary>
        /// Any scope other than Local, Static included, is addressed in globalStack by GetVar,
        /// SetVar and AddVar.
        /// </summary>
        public enum EVarScope
        {
            Static,
            Global,
            Local,
            Count
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless DEBUG_ZERO is defined, and its
        /// body is empty in either case.
        /// </summary>
        [Conditional("DEBUG_ZERO")]
        void log(String strFormat, params object[] args)
        {
        }

        public ScriptParser Parser { get; set; }

        /// <summary>
        /// The number of slots used by the current frame, which is one past the highest local
        /// offset added so far. EnterScope adds it to the current base to get the next frame's
        /// base.
        /// </summary>
        int sp = 0;
        /// <summary>
        /// One past the highest global offset ever added. AddVar only raises it and never lowers
        /// it.
        /// </summary>
        int globalSP = 0;
        /// <summary>
        /// The trace levels that are still open, with the innermost on top. Trace writes into
        /// whichever level is on top.
        /// </summary>
        Stack<LinkedListNode<Stack<IUndoableFunction>>> tracer = new Stack<LinkedListNode<Stack<IUndoableFunction>>>();
        /// <summary>
        /// All frames share this array. A frame with base b uses stack[b], stack[b+1] and so on, so
        /// frames sit next to each other.
        /// </summary>
        object[] stack = new object[128];
        object[] globalStack = new object[32];
        /// <summary>
        /// Frame bases, outermost first. The constructor adds 0 for the top-level frame, and the
        /// other methods rely on that entry being present.
        /// </summary>
        List<int> bp = new List<int>(128);
        /// <summary>
        /// Incremented by EnterScope, decremented by LeaveScope and copied by Clone.
        /// </summary>
        int depth = 0;

        /// <summary>
        /// Sets up the global trace level and the top-level frame base. Without bp[0], the first
        /// bp[bp.Count - 1] lookup would fail.
        /// </summary>
        public Runtime()
        {
            functionTracer = new LinkedList<Stack<IUndoableFunction>>();
            // global level
            functionTracer.AddLast(new Stack<IUndoableFunction>());
            tracer.Push(functionTracer.Last);
            bp.Add(0);
        }

        public void EnterScope()
        {
            // The new frame starts right after the caller's used slots. For example, with bp = [0]
            // and sp = 3, this gives bp = [0, 3] and resets sp to 0.
            bp.Add(bp[bp.Count - 1] + sp);
            sp = 0;
            depth++;

            // The check runs after bp and depth have been updated, so if the exception is caught,
            // the new frame stays in place. Only the frame base is compared against the 128-slot
            // array, not the locals written later.
            if (bp[bp.Count - 1] >= 128)
            {
                throw new Exception("Stack overflow!");
            }
        }

        public void LeaveScope()
        {
            depth--;
            // Restores the caller's sp from the base of the frame being left. For example, with bp
            // = [0, 3]: sp becomes 3, bp shrinks to [0], and sp becomes 3 - 0 = 3. The inner
            // frame's own sp is discarded.
            sp = bp[bp.Count - 1];
            bp.RemoveAt(bp.Count - 1);
            sp -= bp[bp.Count - 1];
        }

        public object GetVar(VarExpr var)
        {
            if (var.Scope == EVarScope.Local)
            {
                // Depth counts frames outward from the current one, with 0 meaning the current
                // frame. For example, with bp = [0, 3, 5], Depth 1 and Offset 2 read stack[3 + 2],
                // which is stack[5].
                var offset = bp[bp.Count - 1 - var.Depth];
                return stack[offset + var.Offset];
            }
            else
            {
                return globalStack[var.Offset];
            }
        }

        public void SetVar(VarExpr var, object value)
        {
            if (var.Scope == EVarScope.Local)
            {
                // Uses the same addressing as GetVar, so a write at Depth 1 lands in the enclosing
                // frame rather than the current one.
                var curBp = bp[bp.Count - 1 - var.Depth];
                stack[curBp + var.Offset] = value;
            }
            else
            {
                globalStack[var.Offset] = value;
            }
        }

        public bool AddVar(VarExpr v, object value = null)
        {
            if (v.Scope == EVarScope.Local)
            {
                // A local declaration always succeeds and overwrites whatever the slot held, so
                // declaring the same local again resets it. sp grows to cover the offset, so a
                // later EnterScope places the next frame after it.
                stack[bp[bp.Count - 1] + v.Offset] = value;
                sp = Math.Max(sp, v.Offset + 1);
            }
            else
            {
                // A global slot holding a non-null value refuses a second declaration and returns
                // false. A slot holding null counts as free, so a global declared with null can be
                // declared again.
                if (globalStack[v.Offset] != null)
                {
                    return false;
                }
                globalStack[v.Offset] = value;
                if (globalSP <= v.Offset) globalSP = v.Offset + 1;
            }
            return true;
        }

        /// <summary>
        /// Always returns true. Anything that goes wrong shows up as an exception from the
        /// expression, the cast or the conversion.
        /// </summary>
        public bool GetParam<T>(IExpression expr, out T result)
        {
            IExpression exp;
            // A missing argument and an explicit null expression both give default(T), for example
            // 0 for int or null for string, without running anything.
            if ((exp = expr) == null || exp is NullExpr)
            {
                result = default(T);
                return true;
            }
            exp.Execute(this);
            // A wrapped field value is unwrapped with a direct cast and no conversion, so its
            // stored type must already match T.
            if (exp.Value is FieldWrapper)
            {
                result = (T)(exp.Value as FieldWrapper).Value;
                return true;
            }
            if (exp.Value is T)
            {
                result = (T)exp.Value;
                return true;
            }
            // A value of any other type is converted through Convert.ChangeType. For example, a
            // long 5 requested as int becomes 5.
            result = (T)Convert.ChangeType(exp.Value, typeof(T));
            return true;
        }

        private void GetOneParam<T>(System.Collections.IEnumerator enumerator, ref T t)
        {
            // When the arguments run out, t is left untouched, so a value the caller set
            // beforehand acts as a default. Extra arguments beyond the requested count are never
            // evaluated.
            if (enumerator.MoveNext())
                GetParam<T>(enumerator.Current as IExpression, out t);
        }

        /// <summary>
        /// Each overload fills its refs in argument order, one GetOneParam call per type parameter.
        /// They differ only in how many values they read, up to sixteen, and each always returns
        /// true.
        /// </summary>
        public bool GetParams<T1>(IExpression[] args, ref T1 t1)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            return true;
        }
        /// <summary>
        /// Arguments run one after another on this runtime, so side effects of an earlier argument
        /// are visible to the later ones.
        /// </summary>
        public bool GetParams<T1, T2>(IExpression[] args, ref T1 t1, ref T2 t2)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            return true;
        }
        public bool GetParams<T1, T2, T3>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            GetOneParam<T10>(enumerator, ref t10);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            GetOneParam<T10>(enumerator, ref t10);
            GetOneParam<T11>(enumerator, ref t11);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            GetOneParam<T10>(enumerator, ref t10);
            GetOneParam<T11>(enumerator, ref t11);
            GetOneParam<T12>(enumerator, ref t12);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            GetOneParam<T10>(enumerator, ref t10);
            GetOneParam<T11>(enumerator, ref t11);
            GetOneParam<T12>(enumerator, ref t12);
            GetOneParam<T13>(enumerator, ref t13);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13, ref T14 t14)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            GetOneParam<T10>(enumerator, ref t10);
            GetOneParam<T11>(enumerator, ref t11);
            GetOneParam<T12>(enumerator, ref t12);
            GetOneParam<T13>(enumerator, ref t13);
            GetOneParam<T14>(enumerator, ref t14);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13, ref T14 t14, ref T15 t15)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            GetOneParam<T10>(enumerator, ref t10);
            GetOneParam<T11>(enumerator, ref t11);
            GetOneParam<T12>(enumerator, ref t12);
            GetOneParam<T13>(enumerator, ref t13);
            GetOneParam<T14>(enumerator, ref t14);
            GetOneParam<T15>(enumerator, ref t15);
            return true;
        }
        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13, ref T14 t14, ref T15 t15, ref T16 t16)
        {
            var enumerator = args.GetEnumerator();
            GetOneParam<T1>(enumerator, ref t1);
            GetOneParam<T2>(enumerator, ref t2);
            GetOneParam<T3>(enumerator, ref t3);
            GetOneParam<T4>(enumerator, ref t4);
            GetOneParam<T5>(enumerator, ref t5);
            GetOneParam<T6>(enumerator, ref t6);
            GetOneParam<T7>(enumerator, ref t7);
            GetOneParam<T8>(enumerator, ref t8);
            GetOneParam<T9>(enumerator, ref t9);
            GetOneParam<T10>(enumerator, ref t10);
            GetOneParam<T11>(enumerator, ref t11);
            GetOneParam<T12>(enumerator, ref t12);
            GetOneParam<T13>(enumerator, ref t13);
            GetOneParam<T14>(enumerator, ref t14);
            GetOneParam<T15>(enumerator, ref t15);
            GetOneParam<T16>(enumerator, ref t16);
            return true;
        }
        /// <summary>
        /// Opens a nested trace level. The level is appended to the full history and becomes the
        /// target of Trace until EndTrace pops it.
        /// </summary>
        public Stack<IUndoableFunction> BeginTrace()
        {
            functionTracer.AddLast(new Stack<IUndoableFunction>());
            tracer.Push(functionTracer.Last);
            return functionTracer.Last.Value;
        }
        public void Trace(IUndoableFunction uf)
        {
            // Records a clone rather than the instance passed in, into the innermost open level.
            tracer.Peek().Value.Push(uf.Clone() as IUndoableFunction);
        }
        public LinkedListNode<Stack<IUndoableFunction>> EndTrace()
        {
            // Only closes the level. Its stack stays in functionTracer, and the returned node lets
            // a caller undo just that level.
            var node = tracer.Pop();
            return node;
        }
        public void Undo(LinkedListNode<Stack<IUndoableFunction>> node)
        {
            // Pops entries in reverse order, most recent first, and leaves the level empty, so
            // undoing the same node twice does nothing the second time.
            while (node.Value.Count > 0)
                node.Value.Pop().Undo(this);
        }

        public void Undo()
        {
            // Walks from the newest level back to the global one, so later calls are undone before
            // earlier ones. The emptied levels remain in the list.
            for (var node = functionTracer.Last; node != null; node = node.Previous)
            {
                Undo(node);
            }
            // Appends a fresh empty level. tracer is left as it is, so Trace keeps writing to
            // whichever level is on top of it, not to this new one.
            functionTracer.AddLast(new Stack<IUndoableFunction>());
        }

        /// <summary>
        /// The value last stored by a return. FunctionStatement reads it after the body but does
        /// not reset it.
        /// </summary>
        public object ReturnValue { get; set; }

        /// <summary>
        /// Set by BreakStatement. FunctionStatement clears it when a call ends.
        /// </summary>
        public bool Break { get; set; }
        /// <summary>
        /// Set by ContinueStatement. FunctionStatement does not clear it.
        /// </summary>
        public bool Continue { get; set; }
        /// <summary>
        /// Set with Break by a return, so loops keep Break on exit and the function call clears both.
        /// </summary>
        public bool Return { get; set; }
        public bool Restart { get; set; }

        #region ICloneable Members

        public object Clone()
        {
            // Both arrays are copied shallowly, so objects stored in variables are shared with the
            // original. bp is copied and the trace levels come fresh from the constructor.
            return new Runtime()
            {
                Break = this.Break,
                Continue = this.Continue,
                Return = this.Return,
                Restart = this.Restart,
                ReturnValue = this.ReturnValue,
                Parser = this.Parser,
                sp = this.sp,
                globalSP = this.globalSP,
                depth = this.depth,
                bp = new List<int>(this.bp),
                stack = this.stack.Clone() as object[],
                globalStack = this.globalStack.Clone() as object[]
            };
        }

        #endregion
    }

}

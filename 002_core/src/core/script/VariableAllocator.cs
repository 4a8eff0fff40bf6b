/*
 * Assigns stack slots to script variables and resolves names back to a slot and a function nesting
 * level. Locals share one array: bp holds each function frame's base, sp counts the slots used in
 * the current frame, and fp saves sp at each block scope. Static and global variables go to a
 * separate array indexed by GlobalSP. EnterFunction/LeaveFunction and EnterScope/LeaveScope must
 * be called in matched pairs, since each Leave restores what its Enter saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using core.script.expression;

namespace core.script
{
    /** 变量分配器
     */
    public class VariableAllocator
    {
        /// <summary>
        /// This size is shared by all frames, because a local's index is its frame base plus its
        /// offset; going past 128 slots in total, or 32 globals, throws an index exception.
        /// </summary>
        public const int LocalStackSize = 128;

        public const int GlobalStackSize = 32;

        private VarExpr[] stack = new VarExpr[LocalStackSize];

        private int sp = 0;

        private VarExpr[] globalStack = new VarExpr[GlobalStackSize];
        
        public int GlobalSP { get; set; }

        public int InitSP { get; set; }

        /// <summary>
        /// Holds the sp saved at each block scope; LeaveScope pops it, which drops the block's
        /// locals.
        /// </summary>
        private Stack<int> fp = new Stack<int>(LocalStackSize);

        private int depth = 0;

        /// <summary>
        /// Holds one frame base per function level and starts with 0 for the top level; bp.Count -
        /// 1 is the current function level, which each local records.
        /// </summary>
        private List<int> bp = new List<int>(LocalStackSize);

        public VariableAllocator()
        {
            InitSP = 0;
            bp.Add(0);
        }

        public void Reset()
        {
            sp = InitSP;
            GlobalSP = 0;
            depth = 0;
        }

        public void EnterFunction()
        {
            log("EnterFunction {0}", bp.Count);
            // The new frame starts right after the caller's used slots: base 0 with sp 3 gives a
            // new base of 3 and sp 0.
            bp.Add(bp[bp.Count - 1] + sp);
            sp = 0;
            depth++;
        }

        public void LeaveFunction()
        {
            depth--;
            log("LeaveFunction {0}", bp.Count - 1);
            // Turns the callee's base back into the caller's sp: with bases [0, 3], sp becomes 3 -
            // 0 = 3, which discards the callee's locals.
            sp = bp[bp.Count - 1];
            bp.RemoveAt(bp.Count - 1);
            sp -= bp[bp.Count - 1];
        }

        public void EnterScope()
        {
            fp.Push(sp);
            depth++;
        }

        public void LeaveScope()
        {
            depth--;
            sp = fp.Pop();
        }

        public VarExpr AllocateVariable(string name, Runtime.EVarScope scope)
        {
            VarExpr var = null;
            switch (scope)
            {
                case Runtime.EVarScope.Static:
                case Runtime.EVarScope.Global:
                    {
                        // A visible name with the same scope is reused; otherwise a new global
                        // slot is taken, so a local of the same name does not block it.
                        var = FindVariable(name);
                        if (var == null || var.Scope != scope)
                        {
                            var = new NamedVarExpr(name, scope, GlobalSP, 0);
                            globalStack[GlobalSP++] = var;
                            log("【{0}, Global, offset = {1}】", var.Name, var.Offset);
                        }
                        break;
                    }
                default:
                    {
                        // The offset is relative to the current frame base, and the depth is the
                        // function level that owns the variable.
                        var = new NamedVarExpr(name, scope, sp, bp.Count - 1);
                        stack[bp[bp.Count - 1] + sp++] = var;
                        log("【{0}, Local, depth = {1}, offset = {2}】", var.Name, var.Depth, var.Offset);

                        break;
                    }
            }
            return var;
        }

        [Conditional("DEBUG_ZERO")]
        private void log(string strFormat, params Object[] args)
        {
        }

        public VarExpr FindVariable(string name)
        {
            // Searches from the newest local back through all frames, so inner names shadow outer
            // ones. The returned depth is how many function levels up the variable lives: defined
            // at level 1 and found at level 2 gives 1. Globals are searched only when no local
            // matches, and they report depth 1.
            for (int index = bp[bp.Count - 1] + sp - 1; index >= 0; --index)
            {
                if (stack[index].Name == name)
                {
                    VarExpr res = new VarExpr(
                        stack[index].Scope, stack[index].Offset, bp.Count - 1 - stack[index].Depth);
                    return res;
                }
            }
            for (int index = GlobalSP - 1; index >= 0; --index)
            {
                if (globalStack[index].Name == name)
                {
                    VarExpr res = new VarExpr(
                        globalStack[index].Scope, globalStack[index].Offset, 1);
                    return res;
                }
            }
            return null;
        }
    }
}

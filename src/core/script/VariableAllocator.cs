/*
 * Assigns storage slots to script variables: locals go into one shared array split into frames,
 * and globals and statics go into a separate array. EnterFunction and LeaveFunction push and pop
 * frame bases. EnterScope and LeaveScope save and restore the slot count inside a frame, and both
 * pairs must be called in matched order. AllocateVariable records each named variable.
 * FindVariable searches from newest to oldest, so inner names shadow outer ones.
 */
using System.Collections.Generic;
using OBBENOR;

namespace core.script
{
    public class VariableAllocator
    {
        public const int LocalStackSize = 128;
        public const int GlobalStackSize = 32;

        /// <summary>
        /// Number of locals in the current frame; slots above it are ignored by lookups even though
        /// they are not cleared.
        /// </summary>
        int sp;
        int depth;

        expression.VarExpr[] stack = new expression.VarExpr[LocalStackSize];
        expression.VarExpr[] globalStack = new expression.VarExpr[GlobalStackSize];

        /// <summary>
        /// Saved slot counts, one per open scope, restored in reverse order by LeaveScope.
        /// </summary>
        Stack<int> fp = new Stack<int>(LocalStackSize);
        /// <summary>
        /// Absolute start index of each open frame in stack; the first entry 0 is the outermost
        /// frame.
        /// </summary>
        List<int> bp = new List<int>(LocalStackSize);


        public VariableAllocator()
        {
            InitSP = 0;
            bp.Add(0);
        }

        public int GlobalSP { get; set; }

        /// <summary>
        /// Starting local count that Reset restores; the constructor sets it to 0.
        /// </summary>
        public int InitSP { get; set; }

        /// <summary>
        /// Calls to log are compiled away unless DEBUG_ZERO is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG_ZERO")]
        void log(string strFormat, params object[] args)
        {
            OBBENOR.CLogProcessor.Instance().LOG_DBG(strFormat, args);
        }
        public void Reset()
        {
            // Only the counters are reset; open frames and scopes stay as they are, so this
            // assumes every Enter call has been matched.
            sp          = InitSP;
            GlobalSP    = 0;
            depth       = 0;
        }

        public void EnterFunction()
        {
            // The new frame begins right after the caller's live slots: base 0 with 3 locals gives
            // a new base of 3.
            bp.Add(bp[bp.Count - 1] + sp);
            sp = 0;
            depth++;
        }

        public void LeaveFunction()
        {
            depth--;
            sp = bp[bp.Count - 1];
            bp.RemoveAt(bp.Count - 1);
            // Restores the caller's count as the gap between the two top bases: bases [0,3,5]
            // become [0,3], and sp becomes 5 - 3 = 2.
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

        public expression.VarExpr AllocateVariable(string name, Runtime.EVarScope scope)
        {
            expression.VarExpr ret = null;

            switch (scope)
            {
                case Runtime.EVarScope.Static:
                case Runtime.EVarScope.Global:
                    ret = FindVariable(name);
                    // Redeclaring a global or static of the same scope reuses its slot; a local
                    // match or a match of another scope gets a new global slot.
                    if (ret != null && ret.Scope == scope)
                    {
                        return ret;
                    }

                    ret = new expression.NamedVarExpr(name, scope, GlobalSP, 0);
                    globalStack[GlobalSP++] = ret;
                    break;

                default:
                    // Offset is relative to the frame and depth is the frame index, so the
                    // absolute slot is base plus offset; the shared array holds 128 locals across
                    // all frames.
                    ret = new expression.NamedVarExpr(name, scope, sp, bp.Count - 1);
                    stack[bp[bp.Count - 1] + (sp++)] = ret;
                    break;
            }

            return ret;
        }

        public expression.VarExpr FindVariable(string name)
        {
            for (int i = bp[bp.Count - 1] + sp - 1; i >= 0; --i)
            {
                if (stack[i].Name == name)
                {
                    // Depth is turned into frames counted up from the current one: a variable
                    // allocated in frame 0 and found from frame 2 gets depth 2.
                    return new expression.VarExpr(stack[i].Scope, stack[i].Offset, bp.Count - 1 - stack[i].Depth);
                }
            }

            for (int i = GlobalSP - 1; i >= 0; --i)
            {
                if (globalStack[i].Name == name)
                {
                    // Globals always report depth 1.
                    return new expression.VarExpr(globalStack[i].Scope, globalStack[i].Offset, 1);
                }
            }

            return null;
        }
    }

}

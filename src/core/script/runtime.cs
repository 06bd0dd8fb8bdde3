/*
 * Holds the execution state of a script interpreter: a fixed 128-slot local stack split into
 * frames by a base-pointer list, a 32-slot global stack, control-flow flags and a return value.
 * EnterScope and LeaveScope must be called in pairs; between them, VarExpr descriptors (Scope,
 * Depth, Offset) address slots through GetVar, SetVar and AddVar. The GetParams overloads evaluate
 * argument expressions in order and convert them into typed variables. A linked list of undo
 * stacks records clones of undoable functions between BeginTrace and EndTrace, and Undo replays
 * them newest first. Clone copies the stacks, frame pointers and flags into a new Runtime, which
 * gets its own fresh trace list.
 */
using OBBENOR;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using core.script.expression;
using core.script.function;

namespace core.script
{
    public class Runtime : ICloneable
    {
        /// <summary>
        /// Only Local is tested in the code below; Static, Global and Count all resolve to
        /// globalStack by Offset.
        /// </summary>
        public enum EVarScope { Static, Global, Local, Count }

        /// <summary>
        /// Local slots for every frame in one array that never grows; a frame's variables sit at
        /// absolute index bp[frame] + Offset.
        /// </summary>
        object[] stack = new object[128];
        object[] globalStack = new object[32];
        /// <summary>
        /// Absolute start index of each open frame; bp[0] = 0 is the outermost frame, and the last
        /// entry is the current frame.
        /// </summary>
        List<int> bp = new List<int>(128);
        /// <summary>
        /// Number of slots used in the current frame, counted from that frame's base and not from
        /// the array start.
        /// </summary>
        int sp;
        /// <summary>
        /// One past the highest global slot that AddVar has filled.
        /// </summary>
        int globalSP;
        int depth;

        /// <summary>
        /// One undo stack per trace segment, oldest first; Undo() walks it from the end.
        /// </summary>
        LinkedList<Stack<IUndoableFunction>> functionTracer;
        /// <summary>
        /// Open trace segments, innermost on top; Trace writes into the segment on top.
        /// </summary>
        Stack<LinkedListNode<Stack<IUndoableFunction>>> tracer = new Stack<LinkedListNode<Stack<IUndoableFunction>>>();

        /// <summary>
        /// Starts with one outer trace segment already open and one frame at base 0, so Trace,
        /// AddVar and GetVar work before any BeginTrace or EnterScope.
        /// </summary>
        public Runtime()
        {
			functionTracer = new LinkedList<Stack<IUndoableFunction>>();
			functionTracer.AddLast(new Stack<IUndoableFunction>());
			tracer.Push(functionTracer.Last);
            bp.Add(0);
        }

        /// <summary>
        /// Because of Conditional, calls to this method and the evaluation of their arguments are
        /// compiled out unless the calling build defines DEBUG_ZERO.
        /// </summary>
        [Conditional("DEBUG_ZERO")]
        void log(string strFormat, params object[] args)
        {
            CLogProcessor.Instance().LOG_DBG(strFormat, args);
        }

        /// <summary>
        /// The new frame begins right after the slots used by the current one. Example: bp = [0]
        /// and sp = 3 gives bp = [0, 3] and sp = 0; adding two locals and entering again pushes 5.
        /// The overflow check runs after bp, sp and depth are updated, so the new frame is still on
        /// the list when it throws.
        /// </summary>
        public void EnterScope()
        {
            bp.Add(bp[bp.Count - 1] + sp);
            sp = 0;
            ++depth;
            if (bp[bp.Count - 1] >= 128)
            {
                throw new Exception("Stack overflow!");
            }
        }

        /// <summary>
        /// Recovers the enclosing frame's sp as the distance between the removed base and the
        /// enclosing base. Example: bp = [0, 3] becomes bp = [0] with sp = 3 - 0 = 3. It must match
        /// an earlier EnterScope; with only bp[0] left, the list empties and the next index throws.
        /// </summary>
        public void LeaveScope()
        {
            --depth;
            sp = bp[bp.Count - 1];
            bp.RemoveAt(bp.Count - 1);
            sp -= bp[bp.Count - 1];
        }

        /// <summary>
        /// Depth counts frames outward from the current one, with 0 meaning the current frame.
        /// Example: bp = [0, 3, 5], Depth 1 and Offset 2 read stack[3 + 2] = stack[5]. Any
        /// non-Local scope reads globalStack[Offset] directly.
        /// </summary>
        public object GetVar(VarExpr var)
        {
            if (var.Scope == EVarScope.Local)
            {
                int basePointer = bp[bp.Count - 1 - var.Depth];
                return stack[basePointer + var.Offset];
            }
            return globalStack[var.Offset];
        }

        /// <summary>
        /// Uses the same addressing as GetVar and overwrites the slot without checking whether
        /// AddVar ever defined it.
        /// </summary>
        public void SetVar(VarExpr var, object value)
        {
            if (var.Scope == EVarScope.Local)
            {
                int basePointer = bp[bp.Count - 1 - var.Depth];
                stack[basePointer + var.Offset] = value;
            }
            else
            {
                globalStack[var.Offset] = value;
            }
        }

        /// <summary>
        /// A local always goes into the current frame, ignoring Depth. It raises sp so that a later
        /// EnterScope starts past it, and it returns true even if the slot was already in use. A
        /// global is refused (false) only when its slot is non-null. Adding a null global therefore
        /// leaves the slot free, and a later AddVar on the same Offset succeeds.
        /// </summary>
        public bool AddVar(VarExpr v, object value = null)
        {
            if (v.Scope == EVarScope.Local)
            {
                stack[bp[bp.Count - 1] + v.Offset] = value;
                sp = Math.Max(sp, v.Offset + 1);
            }
            else
            {
                if (globalStack[v.Offset] != null)
                {
                    log("variable {0} already defined in Scope {1}", (string)v.Value, v.Scope);
                    return false;
                }
                globalStack[v.Offset] = value;
                if (globalSP <= v.Offset)
                {
                    globalSP = v.Offset + 1;
                }
            }
            return true;
        }

        /// <summary>
        /// A null argument or a NullExpr yields default(T) without evaluating anything. Otherwise
        /// the expression runs against this runtime and its Value is either cast directly or passed
        /// to Convert.ChangeType. For example, an int 3 with T = string gives "3". A null Value
        /// with a value-type T, or a value that cannot be converted, throws, so the result is
        /// always true and failures come out as exceptions.
        /// </summary>
        public bool GetParam<T>(IExpression expr, out T result)
        {
            if (expr == null || expr is NullExpr)
            {
                result = default(T);
                return true;
            }

            expr.Execute(this);

            if (expr.Value is T)
            {
                result = (T)expr.Value;
                return true;
            }

            result = (T)Convert.ChangeType(expr.Value, typeof(T));

            return true;
        }

        /// <summary>
        /// Advances the enumerator shared by one GetParams call. When the arguments run out, t
        /// keeps the value the caller set, which acts as a default. An element that is not an
        /// IExpression becomes null through "as" and so yields default(T).
        /// </summary>
        void GetOneParam<T>(System.Collections.IEnumerator enumerator, ref T t)
        {
            if (enumerator.MoveNext())
            {
                GetParam((enumerator.Current as IExpression), out t);
            }
        }


        /// <summary>
        /// Every GetParams overload fills its refs from args in order, one element per ref. Extra
        /// arguments are ignored and never evaluated, missing ones leave the refs unchanged, and
        /// the result is always true.
        /// </summary>
        public bool GetParams<T1>(IExpression[] args, ref T1 t1)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            return true;
        }

        public bool GetParams<T1, T2>(IExpression[] args, ref T1 t1, ref T2 t2)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            return true;
        }

        public bool GetParams<T1, T2, T3>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            GetOneParam(enumerator, ref t10);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            GetOneParam(enumerator, ref t10);
            GetOneParam(enumerator, ref t11);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            GetOneParam(enumerator, ref t10);
            GetOneParam(enumerator, ref t11);
            GetOneParam(enumerator, ref t12);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            GetOneParam(enumerator, ref t10);
            GetOneParam(enumerator, ref t11);
            GetOneParam(enumerator, ref t12);
            GetOneParam(enumerator, ref t13);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13, ref T14 t14)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            GetOneParam(enumerator, ref t10);
            GetOneParam(enumerator, ref t11);
            GetOneParam(enumerator, ref t12);
            GetOneParam(enumerator, ref t13);
            GetOneParam(enumerator, ref t14);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13, ref T14 t14, ref T15 t15)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            GetOneParam(enumerator, ref t10);
            GetOneParam(enumerator, ref t11);
            GetOneParam(enumerator, ref t12);
            GetOneParam(enumerator, ref t13);
            GetOneParam(enumerator, ref t14);
            GetOneParam(enumerator, ref t15);
            return true;
        }

        public bool GetParams<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13, T14, T15, T16>(IExpression[] args, ref T1 t1, ref T2 t2, ref T3 t3, ref T4 t4, ref T5 t5, ref T6 t6, ref T7 t7, ref T8 t8, ref T9 t9, ref T10 t10, ref T11 t11, ref T12 t12, ref T13 t13, ref T14 t14, ref T15 t15, ref T16 t16)
        {
            System.Collections.IEnumerator enumerator = args.GetEnumerator();
            GetOneParam(enumerator, ref t1);
            GetOneParam(enumerator, ref t2);
            GetOneParam(enumerator, ref t3);
            GetOneParam(enumerator, ref t4);
            GetOneParam(enumerator, ref t5);
            GetOneParam(enumerator, ref t6);
            GetOneParam(enumerator, ref t7);
            GetOneParam(enumerator, ref t8);
            GetOneParam(enumerator, ref t9);
            GetOneParam(enumerator, ref t10);
            GetOneParam(enumerator, ref t11);
            GetOneParam(enumerator, ref t12);
            GetOneParam(enumerator, ref t13);
            GetOneParam(enumerator, ref t14);
            GetOneParam(enumerator, ref t15);
            GetOneParam(enumerator, ref t16);
            return true;
        }

        /// <summary>
        /// Appends a new segment and makes it the target of Trace until the matching EndTrace;
        /// nested calls stack up. The returned stack is the same object that Trace fills.
        /// </summary>
        public Stack<IUndoableFunction> BeginTrace()
        {
			functionTracer.AddLast (new Stack<IUndoableFunction> ());
			tracer.Push (functionTracer.Last);
            return functionTracer.Last.Value;
        }

        /// <summary>
        /// Records uf.Clone() rather than uf itself, in the innermost open segment. If EndTrace has
        /// also popped the constructor's segment, Peek throws.
        /// </summary>
        public void Trace(IUndoableFunction uf)
        {
            this.tracer.Peek().Value.Push(uf.Clone() as IUndoableFunction);
        }

        /// <summary>
        /// Closes the innermost segment, but the node stays in functionTracer, so Undo() still
        /// reaches it; the caller can also undo just this node with Undo(node).
        /// </summary>
        public LinkedListNode<Stack<IUndoableFunction>> EndTrace()
        {
            return this.tracer.Pop();
        }

        /// <summary>
        /// Pops entries last-in first-out, so the most recently traced call is undone first. The
        /// stack is left empty, so calling this again on the same node does nothing.
        /// </summary>
        public void Undo(LinkedListNode<Stack<IUndoableFunction>> node)
        {
            while (node.Value.Count > 0)
            {
                node.Value.Pop().Undo(this);
            }
        }
		
		/// <summary>
		/// Empties every segment from newest to oldest, keeping the emptied nodes in the list, then
		/// appends a new empty segment. That new segment is not pushed onto tracer, so Trace keeps
		/// writing to whichever segment is on top of tracer.
		/// </summary>
		public void Undo()
		{
			for (LinkedListNode<Stack<IUndoableFunction>> node = functionTracer.Last; node != null; node = node.Previous)
			{
				Undo(node);
			}
			functionTracer.AddLast(new Stack<IUndoableFunction>());
		}
			
        /// <summary>
        /// ReturnValue and the flags below are plain storage set and read by callers; nothing in
        /// this class clears them.
        /// </summary>
        public object ReturnValue
        {
            get;
            set;
        }

        public bool Break
        {
            get;
            set;
        }

        public bool Continue
        {
            get;
            set;
        }

        public bool Return
        {
            get;
            set;
        }

        public bool Restart
        {
            get;
            set;
        }

        #region ICloneable implement
        /// <summary>
        /// The copy starts from a new Runtime, so it has its own empty trace list and does not
        /// share the trace history.
        /// </summary>
        public object Clone()
        {
            Runtime result = new Runtime();

            // Array.Clone copies the arrays shallowly, so both runtimes hold the same variable
            // objects, while slot assignments in one do not affect the other.
            result.stack = this.stack.Clone() as object[];
            result.globalStack = this.globalStack.Clone() as object[];
            // Copies the frame pointers into a new list so that EnterScope and LeaveScope on the
            // copy do not change this runtime.
            result.bp = new List<int>(this.bp);
            result.sp = this.sp;
            result.globalSP = this.globalSP;
            result.depth = this.depth;

            result.Break = this.Break;
            result.Continue = this.Continue;
            result.Return = this.Return;
            result.Restart = this.Restart;
            result.ReturnValue = this.ReturnValue;

            return result;
        }

        #endregion
    }
}

/*
 * Ordered list of statements run in sequence, forming a script block. The list can be built
 * through the constructors, then added to, inserted into and removed from. Statements exposes the
 * same list object, so edits made through it affect execution. Execute stops early when a
 * statement sets the runtime's Break or Continue flag but leaves both flags set, so the enclosing
 * loop or function sees them and clears them.
 */
using System.Collections.Generic;
using core.script.expression;

namespace core.script.statement
{
    public class BlockStatement : IStatement
    {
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

        public int StatementCount
        {
            get
            {
                return actions.Count;
            }
        }

        /// <summary>
        /// Returns null for an out-of-range index instead of throwing.
        /// </summary>
        public IStatement this[int index]
        {
            get
            {
                if (index >= 0 && index < actions.Count)
                {
                    return actions[index];
                }
                return null;
            }
        }

        /// <summary>
        /// Null statements are dropped, so a statement added this way is never null;
        /// InsertStatement stores whatever it is given.
        /// </summary>
        public void AddStatement(IStatement action)
        {
            if (action != null)
            {
                actions.Add(action);
            }
        }

        public void AddStatement(IEnumerable<IStatement> actions)
        {
            if (actions != null)
            {
                this.actions.AddRange(actions);
            }
        }

        public void InsertStatement(int index, IStatement stmt)
        {
            actions.Insert(index, stmt);
        }

        public void InsertStatement(int index, IEnumerable<IStatement> stmt)
        {
            actions.InsertRange(index, stmt);
        }

        public void RemoveStatement(IStatement action)
        {
            if (action != null)
            {
                actions.Remove(action);
            }
        }

        /// <summary>
        /// Out-of-range indexes are ignored rather than throwing.
        /// </summary>
        public void RemoveStatementAt(int index)
        {
            if (actions != null && index >= 0 && actions.Count > index)
            {
                actions.RemoveAt(index);
            }
        }

        public List<IStatement> Statements
        {
            get
            {
                return actions;
            }
        }

        public void Execute(Runtime rt)
        {
            foreach (IStatement stmt in actions)
            {
                stmt.Execute(rt);

                if (rt.Break)
                {
                    break;
                }
                // Continue also ends the block, which skips the remaining statements for the
                // current loop pass.
                if (rt.Continue)
                {
                    break;
                }
            }
        }
    }
}

/*
 * A variable reference given by scope, frame-relative offset and depth, which the runtime resolves
 * on every read and write. Execute must run first to bind the runtime that the accessors use.
 * NamedVarExpr adds the name that VariableAllocator matches, while the base class reports an empty
 * name.
 */
namespace core.script.expression
{
    public class VarExpr : IExpression, statement.IStatement, ILValueExpr
    {
        public VarExpr(Runtime.EVarScope scope, int offset, int depth)
        {
            Scope   = scope;
            Offset  = offset;
            Depth   = depth;
        }

        public Runtime.EVarScope Scope
        {
            get;
            private set;
        }

        public int Offset
        {
            get;
            set;
        }

        /// <summary>
        /// At allocation this holds the frame index; references returned by a lookup hold the
        /// number of frames counted up from the current one.
        /// </summary>
        public int Depth
        {
            get;
            set;
        }

        public Runtime Runtime
        {
            get;
            private set;
        }

        /// <summary>
        /// Before the first Execute, Runtime is null and Value cannot be read or written.
        /// </summary>
        public void Execute(Runtime rt)
        {
            this.Runtime = rt;
        }

        public virtual object Value
        {
            get
            {
                return Runtime.GetVar(this);
            }

            set
            {
                Runtime.SetVar(this, value);
            }
        }

        public virtual string Name
        {
            get
            {
                return string.Empty;
            }

            protected set
            {
            }
        }
    }

    //named variable
    public class NamedVarExpr : VarExpr
    {
        public NamedVarExpr(string name, Runtime.EVarScope scope, int offset, int depth)
            : base(scope, offset, depth)
        {
            Name    = name;
        }

        public override string Name
        {
            get; protected set;
        }
    }

}

/*
 * Script function that resolves its one argument to an IBuffWrapper and exposes the buff's Owner
 * unit. Init stores the single expression, Execute fills the cached owner, and Value returns it.
 */
using core.script.expression;
using core.script.statement;
using core.buff;

namespace core.script.function
{
    [DocumentAttribute(Name = "GetBuffOwner",
        Prototype = "GetBuffOwner(var $buff)",
        Description = "获得Buff对象的拥有者",
        Return = "unit对象",
        Parameters = "buff: buff对象",
        Example = "GetBuffOwner($buff)")]
    public class GetBuffOwner : IExpression, IFunction
    {
        public GetBuffOwner() {}

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get
            {
                return owner;
            }
        }
        
        public void Execute(Runtime rt)
        {
            // Cleared before the lookup, so Value is null rather than an earlier owner if reading
            // the parameter or the wrapper throws.
            owner = null;
            IBuffWrapper buff;
            rt.GetParam<IBuffWrapper>(parameters[0], out buff);
            owner = buff.Owner;
        }
        
        private IExpression[] parameters;
        private GameCore.CUnit owner;
    }
}

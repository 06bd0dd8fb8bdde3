/*
 * Script function that reads its one argument as an IBuffWrapper and exposes the ID of the buff it
 * wraps. Init checks the argument count, Execute computes and caches the ID, and Value returns
 * whatever the last Execute stored. Execute must therefore run before Value is read; until then
 * Value gives 0.
 */
using core.script.expression;
using core.script.statement;
using core.buff;

namespace core.script.function
{
    [DocumentAttribute(Name = "GetBuffID",
        Prototype = "GetBuffID(var $buff)",
        Description = "获得Buff对象的ID",
        Return = "buff ID",
        Parameters = "buff: buff对象",
        Example = "GetBuffID($buff)")]
    public class GetBuffID : IExpression, IFunction
    {
        public GetBuffID() {}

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
                return id;
            }
        }
        
        public void Execute(Runtime rt)
        {
            IBuffWrapper buff;
            rt.GetParam<IBuffWrapper>(parameters[0], out buff);
            id = buff.Buff.ID;
        }
        
        private IExpression[] parameters;
        private ushort id;
    }
}

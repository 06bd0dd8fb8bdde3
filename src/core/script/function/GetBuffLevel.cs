/*
 * Script function that returns the level of the buff passed as its one argument. Init accepts
 * exactly one parameter expression, Execute resolves it to an IBuffWrapper and caches the level,
 * and Value hands back the cached number.
 */
using core.script.expression;
using core.script.statement;
using core.buff;

namespace core.script.function
{
    [DocumentAttribute(Name = "GetBuffLevel",
        Prototype = "GetBuffLevel(var $buff)",
        Description = "获得Buff对象的等级",
        Return = "buff等级",
        Parameters = "buff: buff对象",
        Example = "GetBuffLevel($buff)")]
    public class GetBuffLevel : IExpression, IFunction
    {
        public GetBuffLevel() {}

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
                return level;
            }
        }

        public void Execute(Runtime rt)
        {
            // Reset first so that a null buff gives 0 rather than the level from a previous call.
            level = 0;
            IBuffWrapper buff;
            rt.GetParam<IBuffWrapper>(parameters[0], out buff);
            if (buff != null)
            {
                level = buff.Level;
            }
        }

        private IExpression[] parameters;
        private ushort level;
    }
}

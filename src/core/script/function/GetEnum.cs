/*
 * Generic script function that turns an enum member name into a value of enum type E using
 * Enum.Parse. The name is read as a string from the second of exactly two parameter expressions.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.skill;
using GameCore;

namespace core.script.function
{
    public class GetEnum<E> : IExpression, IFunction
    {
        public GetEnum() {}

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;

            return true;
        }

        public void Execute(Runtime rt)
		{
			rt.GetParam<string>(parameters[1], out enumName);
            // Enum.Parse is case-sensitive in this overload and throws ArgumentException for a
            // name that is not a member of E.
            value = (E)Enum.Parse(typeof(E), enumName);
		}
		
		public object Value
		{
			get
			{
				return value;
			}
		}
		
		private string enumName;
        private E value;
        private IExpression[] parameters;
    }
}

/*
 * Script function that takes a CUnit array argument and exposes an enumerator over it for scripts
 * to step through.
 */
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;
using core.skill;
using System.Collections;
using GameCore;

namespace core.script.function
{
	public class GetEnumerator : IExpression, IFunction
	{
		public GetEnumerator() {}
		
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }

            this.parameters = parameters;
            return true;
        }
		
		public void Execute(Runtime rt)
		{
			CUnit[] units; 
			rt.GetParam<CUnit[]>(parameters[0], out units);
			// The array's non-generic enumerator starts before the first element, so MoveNext must
			// be called before Current. Each Execute creates a fresh enumerator.
			enumerator = units.GetEnumerator();
		}
		
		public object Value
		{
			get
			{
				return enumerator;
			}
		}
		
		private IEnumerator enumerator;
        private IExpression[] parameters;
	}
}

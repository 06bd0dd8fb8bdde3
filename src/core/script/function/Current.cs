/*
 * Reads the current element of an enumerator passed as the only argument and casts it to T, so an
 * element of another type throws an InvalidCastException. The enumerator is not advanced here; the
 * caller must already have moved it onto an element.
 */
using OBBENOR;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	public class Current<T> : IExpression, IFunction, IStatement
	{
		public Current()
		{
		}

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
			System.Collections.IEnumerator e;
			rt.GetParam<System.Collections.IEnumerator>(this.parameters[0], out e);

			this.value = (T)e.Current;
		}

		public object Value
		{
			get { return value; }
		}

		private T value;
		private IExpression[] parameters;
	}
}

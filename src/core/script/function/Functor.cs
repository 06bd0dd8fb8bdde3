/*
 * Lets a script call a function that is itself produced by an expression at run time. Execute
 * hands the call's arguments to the expression when it is a DelayFunctionFinder or TableVarExpr,
 * and then evaluates it. It then initializes and runs the resulting function with those same
 * arguments. Value forwards to that function, so it is only valid after Execute.
 */
using System;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	public class Functor : IExpression, IFunction, IStatement
	{
		/// <summary>
		/// The parameterless constructor throws, so a Functor must be built around an expression.
		/// </summary>
		public Functor()
		{
			throw new Exception("Cannot use this directly!");
		}

		public Functor(IExpression expr)
		{
			this.functorExpr = expr;
		}

		public bool Init(IExpression[] parameters)
		{
			this.parameters = parameters;

			return true;
		}

		public Object Value
		{
			get { return this.functor.Value; }
		}

		public void Execute(Runtime rt)
		{
			// execute FunctionType
			if (this.functorExpr is DelayFunctionFinder)
			{
				(this.functorExpr as DelayFunctionFinder).Parameters = this.parameters;
			}
			else if (this.functorExpr is TableVarExpr)
			{
				(this.functorExpr as TableVarExpr).Parameters = this.parameters;
			}

			this.functorExpr.Execute(rt);

			this.functor = this.functorExpr.Value as IFunction;

			this.functor.Init(this.parameters);
			this.functor.Execute(rt);
		}

		private IExpression functorExpr;
		private IFunction functor;
		private IExpression[] parameters;
	}
}

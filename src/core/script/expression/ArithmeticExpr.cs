/*
 * Numeric expression nodes: a constant plus the unary and binary arithmetic operators. Each
 * operator evaluates its operands to double through rt.GetParam, left before right. It caches the
 * result in a field that Value returns boxed, so Value reflects only the most recent Execute.
 */
namespace core.script.expression
{
    public class ConstArithExpr : IArithExpr
    {
        double value;
        public ConstArithExpr(double value)
        {
            this.value = value;
        }

        public object Value
        {
            get { return value; }
        }

        public override string ToString()
        {
            return value.ToString();
        }

        /// <summary>
        /// There is nothing to evaluate; Value is fixed at construction.
        /// </summary>
        public void Execute(Runtime rt)
        {
        }
    }

    //-(a)
    public class NegativeExpr : IArithExpr
    {
        IExpression expr;

        double result;

        public NegativeExpr(IExpression expr)
        {
            this.expr = expr;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            double a;

            rt.GetParam<double>(expr, out a);
            // Plain double negation, so a zero operand gives negative zero.
            result = -a;
        }
    }

    //a + b
    public class AddExpr : IArithExpr
    {
        IExpression lhs, rhs;

        public AddExpr()
        {
        }

        public AddExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        /// <summary>
        /// The last computed sum; 0 until the first Execute.
        /// </summary>
        double result;

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            double a, b;

            // The left operand is evaluated first, which matters when operands have side effects
            // such as calls.
            rt.GetParam<double>(lhs, out a);
            rt.GetParam<double>(rhs, out b);
            result = a + b;
        }
    }

    //a - b
    public class SubExpr : IArithExpr
    {
        IExpression lhs, rhs;

        double result;

        public SubExpr()
        {
        }

        public SubExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            double a, b;

            rt.GetParam<double>(lhs, out a);
            rt.GetParam<double>(rhs, out b);
            result = a - b;
        }
    }

    //a * b
    public class MulExpr : IArithExpr
    {
        IExpression lhs, rhs;

        double result;

        public MulExpr()
        {
        }

        public MulExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            double a, b;

            rt.GetParam<double>(lhs, out a);
            rt.GetParam<double>(rhs, out b);
            result = a * b;
        }
    }

    //a / b
    public class DivExpr : IArithExpr
    {
        IExpression lhs, rhs;

        double result;

        public DivExpr()
        {
        }

        public DivExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            double a, b;

            rt.GetParam<double>(lhs, out a);
            rt.GetParam<double>(rhs, out b);
            // Double division does not throw: 1 / 0 gives positive infinity and 0 / 0 gives NaN.
            result = a / b;
        }
    }

    //a % b
    public class ModExpr : IArithExpr
    {
        IExpression lhs, rhs;

        double result;

        public ModExpr()
        {
        }

        public ModExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            double a, b;

            rt.GetParam<double>(lhs, out a);
            rt.GetParam<double>(rhs, out b);
            // Double remainder takes the sign of the dividend: -7 % 3 gives -1, and 7.5 % 2 gives
            // 1.5.
            result = a % b;
        }
    }
}

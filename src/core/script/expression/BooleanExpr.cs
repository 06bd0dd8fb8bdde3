/*
 * Boolean expression nodes: constants, short-circuit And and Or, Not, and comparisons. Operands
 * are evaluated through the runtime, and each node caches its last result for Value. CompareExpr
 * converts both operands to double when both can be read as numbers, so mixed numeric types
 * compare by value. Otherwise it falls back to the objects' own Equals and IComparable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace core.script.expression
{
    public class ConstBoolExpr : IBoolExpr
    {
        bool value;
        public ConstBoolExpr(bool value)
        {
            this.value = value;
        }

        public object Value
        {
            get { return value; }
        }

        public void Execute(Runtime rt)
        {
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    //expression1 && expression2
    public class AndExpr : IBoolExpr
    {
        IExpression lhs, rhs;
        bool result = false;

        public AndExpr(IExpression lhs, IExpression rhs)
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
            // Reset first so the early return gives false rather than the previous run's result.
            result = false;

            bool a;

            rt.GetParam<bool>(lhs, out a);
            // Short circuit: when the left side is false, the right side is never evaluated.
            if (!a)
                return;

            bool b;

            rt.GetParam<bool>(rhs, out b);
            result = a && b;
        }
    }

    //expression1 || expression2
    public class OrExpr : IBoolExpr
    {
        IExpression lhs, rhs;
        bool result;

        public OrExpr(IExpression lhs, IExpression rhs)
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
            // Preset to true so the early return for a true left side gives true without
            // evaluating the right side.
            result = true;

            bool a;
            rt.GetParam<bool>(lhs, out a);
            if (a)
                return;

            bool b;
            rt.GetParam<bool>(rhs, out b);
            result = a || b;
        }
    }

    //!expression
    public class NotExpr : IBoolExpr
    {
        IExpression value;
        bool result;

        public NotExpr(IExpression condition)
        {
            value = condition;
        }

        public object Value
        {
            get { return result; }
        }

        public void Execute(Runtime rt)
        {
            bool a;

            rt.GetParam<bool>(value, out a);
            result = !a;
        }
    }

    //expression1 op expression2
    public class CompareExpr : IBoolExpr
    {
        IExpression lhs, rhs;
        ECompareOperator op;

        public CompareExpr(ECompareOperator op, IExpression lhs, IExpression rhs)
        {
            this.op         = op;
            this.lhs        = lhs;
            this.rhs        = rhs;
        }

        bool result;

        public object Value
        {
            get { return result; }
        }

        bool IsBool(object o)
        {
            return (o is bool || (o is IExpression && (o as IExpression).Value is bool));
        }

        bool IsNumber(object o)
        {
            if (o == null)
            {
                return false;
            }

            try
            {
                Convert.ToDouble(o, CultureInfo.InvariantCulture);
                return true;
            }
            catch
            {                
            }

            // An expression object itself is not convertible, so its current Value is tried
            // instead.
            if (o is IExpression)
            {
                try
                {
                    Convert.ToDouble((o as IExpression).Value, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                }
            }

            return false;
        }
        
        bool AsBool(object o)
        {
            if (o == null)
            {
                return false;
            }

            if (o is bool)
            {
                return (bool)o;
            }
            else
            {
                return (bool)(o as IExpression).Value;
            }
        }

        double AsNumber(object o)
        {
            double r = 0;

            try
            {
                r = Convert.ToDouble(o, CultureInfo.InvariantCulture);
                return r;
            }
            catch
            {

            }

            if (o is IExpression)
            {
                try
                {
                    r = Convert.ToDouble((o as IExpression).Value, CultureInfo.InvariantCulture);
                    return r;
                }
                catch
                {

                }
            }

            // Returns 0 when neither the object nor its Value converts; Execute calls this only
            // after IsNumber succeeded for both sides.
            return r;
        }

        public void Execute(Runtime rt)
        {
            // Operands are executed directly rather than through rt.GetParam, and both always run,
            // so comparisons never short-circuit.
            lhs.Execute(rt);
            rhs.Execute(rt);

            object lv = lhs.Value, rv = rhs.Value;

            // For example, int 3 and string "3.0" both become 3.0, so EQ is true, and true
            // compared with 1 is also equal after conversion. If either side is not numeric, both
            // keep their original types.
            if (IsNumber(lv) && IsNumber(rv))
            {
                lv = AsNumber(lv);
                rv = AsNumber(rv);
            }

            switch (op)
            {
                case ECompareOperator.LT:
                    result = (lv as IComparable).CompareTo(rv) < 0;
                    break;

                case ECompareOperator.LTEQ:
                    result = (lv as IComparable).CompareTo(rv) <= 0;
                    break;

                case ECompareOperator.EQ:
                    // Null-aware equality: two nulls are equal, and null never equals a non-null
                    // value.
                    result = (lv == null ? rv == null : lv.Equals(rv));
                    break;

                case ECompareOperator.NE:
                    result = (lv == null ? rv != null : !lv.Equals(rv));
                    break;

                case ECompareOperator.GT:
                    result = (lv as IComparable).CompareTo(rv) > 0;
                    break;

                case ECompareOperator.GTEQ:
                    result = (lv as IComparable).CompareTo(rv) >= 0;
                    break;


                case ECompareOperator.IN:
                    // Membership tests the raw left value with the list's Equals; no numeric
                    // conversion applies, because a list never counts as a number.
                    result = (rv as List<object>).Contains(lv);
                    break;
            }
        }
    }
}

/*
 * Array literal and array indexing nodes. ArrayExpr evaluates each element expression in order
 * into a fresh list. ArrayVarExpr reads or writes one element of the list produced by another
 * expression, using an index converted to int.
 */
using System;
using System.Collections.Generic;

namespace core.script.expression
{
    //Array [1, 2, 3, 4]
    public class ArrayExpr : IExpression, statement.IStatement
    {
        List<IExpression> array = new List<IExpression>();

        public ArrayExpr()
        {
        }

        public void Add(IExpression expr)
        {
            array.Add(expr);
        }

        public void AddRange(IExpression[] exprs)
        {
            array.AddRange(exprs);
        }

        List<object> values = new List<object>();

        public object Value
        {
            get { return values; }
        }

        public void Execute(Runtime rt)
        {
            // A new list object is created each time, so a caller holding an earlier Value
            // keeps its contents.
            values = new List<object>();

            foreach (IExpression expr in array)
            {
                object o;
                rt.GetParam<object>(expr, out o);
                values.Add(o);
            }
        }
    }

    //Array a[1]
    public class ArrayVarExpr : IExpression, ILValueExpr
    {
        IExpression array;

        IExpression index;

        public ArrayVarExpr(IExpression array, IExpression index)
        {
            this.array = array;
            this.index = index;
        }

        public object Value
        {
            get
            {
                // Relies on Execute having run array and index first. Convert.ToInt32 rounds a
                // double index to the nearest integer with halves going to the even one, so 1.5
                // reads element 2 and 2.5 also reads element 2.
                return (array.Value as List<object>)[Convert.ToInt32(index.Value)];
            }
            set
            {
                (array.Value as List<object>)[Convert.ToInt32(index.Value)] = value;
            }
        }

        public void Execute(Runtime rt)
        {
            array.Execute(rt);
            index.Execute(rt);
        }
    }
}

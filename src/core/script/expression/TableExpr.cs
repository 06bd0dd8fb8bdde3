/*
 * Table nodes. TableExpr keeps a definition that maps key expressions to either a value expression
 * or a set of functions keyed by parameter count. Its Execute evaluates the definition into a
 * Hashtable keyed by the evaluated keys. TableVarExpr reads or writes one entry of that Hashtable
 * and picks a function by argument count when a key holds several. When the table expression
 * yields a function, TableVarExpr forwards the key to it instead.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace core.script.expression
{
    //everything is a table
    //if no value, it's an element in a table, it's value is a function

    //{ $string$ = script, .... }
    public class TableExpr : IExpression, statement.IStatement
    {
        /// <summary>
        /// The evaluated table rebuilt by Execute; its values are evaluated results, or
        /// Dictionary&lt;int, IFunction&gt; for function entries.
        /// </summary>
        Hashtable values = new Hashtable();
        Dictionary<IExpression, object/*IExpression or IFunction or Table*/> table =
            new Dictionary<IExpression, object>();

        public TableExpr()
        {
        }

        public virtual object Value
        {
            get { return values; }
        }

        public bool ContainsKey(IExpression key)
        {
            return table.ContainsKey(key);
        }

        public bool TryGetValue(IExpression key, out object value)
        {
            return table.TryGetValue(key, out value);
        }

        /// <summary>
        /// Reads and writes the definition, not the evaluated table; the getter throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        public virtual object this[IExpression key]
        {
            get { return table[key]; }
            set
            {
                table[key] = value;
            }
        }

        public virtual void Execute(Runtime rt)
        {
            // A new table is built on every Execute, so a table returned by an earlier run keeps
            // its entries.
            values = new Hashtable();

            foreach (KeyValuePair<IExpression, object> kv in table)
            {
                kv.Key.Execute(rt);

                if (kv.Value is IExpression)
                {
                    (kv.Value as IExpression).Execute(rt);
                    // Entries are keyed by evaluated values, so two definition keys that evaluate
                    // to the same value leave only one entry.
                    values[kv.Key.Value] = (kv.Value as IExpression).Value;
                }
                else
                {
                    values[kv.Key.Value] = new Dictionary<int, function.IFunction>();

                    // Any value that is not an IExpression must be this dictionary of functions
                    // keyed by parameter count.
                    Dictionary<int, IExpression> vs = kv.Value as Dictionary<int, IExpression>;
                    foreach (KeyValuePair<int, IExpression> kvv in vs)
                    {
                        kvv.Value.Execute(rt);
                        (values[kv.Key.Value] as Dictionary<int, function.IFunction>)[kvv.Key] = kvv.Value.Value as function.IFunction;
                    }
                }
            }
        }
    }

    //Table xxx[key]
    public class TableVarExpr :IExpression, ILValueExpr
    {
        IExpression table;
        IExpression key;

        public TableVarExpr(IExpression table, IExpression key)
        {
            this.table = table;
            this.key = key;
        }

        public IExpression[] Parameters
        {
            get;
            set;
        }

        public object Value
        {
            get
            {
                if (table == null)
                {
                    return null;
                }

                object tableValue = table.Value;

                if (tableValue is function.IFunction)
                {
                    return (tableValue as function.IFunction).Value;
                }

                if (tableValue is IDictionary/*Hashtable*/)
                {
                    // A Hashtable returns null for a missing key, so an absent entry reads as
                    // null.
                    object obj = (tableValue as IDictionary)[key.Value];

                    if (obj is Dictionary<int, function.IFunction>)
                    {
                        if ((obj as Dictionary<int, function.IFunction>).Count == 1)
                        {
                            // With a single function the argument count is not checked: an entry
                            // {2: f} returns f for a call with three arguments.
                            return (obj as Dictionary<int, function.IFunction>).First().Value;
                        }
                        else
                        {
                            // Several functions are chosen by Parameters.Length: {1: f, 2: g} with
                            // two arguments gives g, and a count with no entry throws
                            // KeyNotFoundException.
                            int parameterCount = Parameters.Length;
                            obj = (obj as Dictionary<int, function.IFunction>)[parameterCount];
                        }
                    }
                    return obj;
                }

                return null;
            }

            set
            {
                // Assigning null removes the key instead of storing a null value.
                if (value == null)
                {
                    (table.Value as IDictionary).Remove(key.Value);
                }
                else
                {
                    (table.Value as IDictionary)[key.Value] = value;
                }
            }
        }

        public void Execute(Runtime rt)
        {
            table.Execute(rt);

            // When the table expression yields a function, indexing calls it with the key as its
            // only parameter, and Value then returns the function's result.
            if (table.Value is function.IFunction)
            {
                (table.Value as function.IFunction).Init(new IExpression[]{key});
                (table.Value as function.IFunction).Execute(rt);
            }
            else
            {
                key.Execute(rt);
            }
        }
    }
}

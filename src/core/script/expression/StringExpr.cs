/*
 * String literal expression that IsIDString can mark as an identifier, with equality and hash
 * based only on the text, so it works as a dictionary key.
 */
using System;

namespace core.script.expression
{
    //a string is an id if they are surrounded by "`"
    //$string$
    public class StringExpr : IEquatable<StringExpr>, IExpression, statement.IStatement
    {
        string value;

        public StringExpr(string value, bool isID = false)
        {
            this.value      = value;
            IsIDString      = isID;
        }

        public bool IsIDString
        {
            get;
            private set;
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
            return value;
        }

        public bool Equals(StringExpr other)
        {
            return value == other.value;
        }

        public override bool Equals(object obj)
        {
            // Only another StringExpr can be equal, so an ExpressionWrapper<string> with the same
            // text is not equal, and IsIDString is ignored.
            return (obj is StringExpr) && Equals(obj as StringExpr);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}

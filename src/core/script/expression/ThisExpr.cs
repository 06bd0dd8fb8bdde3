/*
 * Gives a script access to an enclosing table: Value returns that table's evaluated Hashtable from
 * its latest Execute.
 */
namespace core.script.expression
{
    //this.a
    public class ThisExpr : IExpression, statement.IStatement
    {
        TableExpr table;
        public ThisExpr(TableExpr table)
        {
            this.table = table;
        }

        public object Value
        {
            get { return table.Value; }
        }

        public void Execute(Runtime rt)
        {
        }
    }
}

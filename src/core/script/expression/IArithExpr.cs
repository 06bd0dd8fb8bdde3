namespace core.script.expression
{
    /// <summary>
    /// Marks an expression whose Value is a number (double).
    /// </summary>
    public interface IArithExpr : IExpression
    {
    }

    /// <summary>
    /// Marks an expression whose Value is a bool.
    /// </summary>
    public interface IBoolExpr : IExpression
    {
    }
}

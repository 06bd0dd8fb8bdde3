/*
 * Stands in for a call target that is looked up by name only when first executed and then cached;
 * Value is null until that first Execute.
 */
namespace core.script.expression
{
    //这个大约是一个hack吧，当脚本有这个帮助吗，在运行的时候再构造这个函数
    //所以可以编写递归函数
    public class DelayFunctionFinder : IExpression, statement.IStatement
    {
        public string Name
        {
            get;
            private set;
        }

        public IExpression[] Parameters
        {
            get;
            set;
        }

        ScriptParser parser;
        function.IFunction functor;

        public DelayFunctionFinder(string name, ScriptParser parser)
        {
            Name                = name;
            this.parser         = parser;
            this.functor        = null;
        }

        public object Value
        {
            get { return functor; }
        }

        public void Execute(Runtime rt)
        {
            if (functor == null)
            {
                // The lookup uses the name together with the argument count, with null Parameters
                // counting as zero; later changes to Parameters do not trigger a new lookup.
                int paramCount = Parameters == null ? 0 : Parameters.Length;
                functor = parser.GetFunction(Name, paramCount);
            }
        }
    }
}

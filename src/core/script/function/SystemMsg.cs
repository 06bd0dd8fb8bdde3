/*
 * Script function that makes a unit show a line of text on screen through its UnitAiMgr and
 * returns that text. Execute resets the text on each run, and Value returns the last result.
 */
using core.script.expression;
using GameCore;
using core.unit;
using core.message;
using core.skill;
using core.process;

namespace core.script.function
{
    [Document(Name = "SystemMsg", Prototype = "SystemMsg(var $unit, var $text)",
        Description = "让目标显示文字",
        Return = "文字字符串",
        Parameters = "unit: 目标",
        Example = "SystemMsg($caster, \"Hello\")")]
    public class SystemMsg : IExpression, IFunction
    {
        private IExpression[] parameters;
        private string msg;

        public SystemMsg()
        {

        }

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
            {
                return false;
            }
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get
            {
                return msg;
            }
        }

        public void Execute(Runtime rt)
        {
            // Reset so a null target yields an empty string; in that case the text argument is not
            // even evaluated.
            msg = string.Empty;

            CUnit target;
            rt.GetParam(parameters[0], out target);

            if (target != null)
            {
                rt.GetParam(parameters[1], out msg);
                target.UnitAiMgr.PlayTextOnScreen(msg);
            }
            
        }
    }
}

/*
 * Script function that rescales the timing of the skill cast currently running. It looks up the
 * current process through the caster's own core. Only when that process is a CastSkillProcess does
 * it evaluate the last two arguments and pass them to ScaleTime. Value is always null.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.process;

namespace core.script.function
{
    public class ScaleSkillTime : IExpression, IFunction
    {
        private CUnit caster;
        private double coef;
        private double duration;
        
        private IExpression[] parameters;
        public ScaleSkillTime() { }


        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 3)
                return false;
            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            rt.GetParam<CUnit>(parameters[0], out caster);
            CastSkillProcess castSkillProcess = caster.Core.ProcessManager.CurrentProcess as CastSkillProcess; 
            if (castSkillProcess != null)
            {
                rt.GetParam<double>(parameters[1], out coef);
                rt.GetParam<double>(parameters[2], out duration);
                // Both numbers are read as double and then narrowed; the duration cast to uint
                // drops its fraction, so 1500.7 becomes 1500.
                castSkillProcess.ScaleTime((float)coef, (uint)duration);
            }
        }

        public object Value
        {
            get { return null; }
        }
    }
}

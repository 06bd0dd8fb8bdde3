/*
 * Script function that has a caster cast a skill by ID through its LearnedSkill component. Execute
 * stops at once when the current process is a cast-skill process in the Server stage. Otherwise it
 * evaluates the caster and a ushort skill ID, and calls CastSkill if the component exists. Value
 * is always null.
 */
using core.script.expression;
using core.script.statement;
using core.unit;
using core.skill;
using core.process;

using GameCore;
namespace core.script.function
{
	[Document(
		Name				= "RequestClientSkill",
		Prototype			= "RequestClientSkill(var $caster, var $skillID)",
		Description			= "请求客户端释放技能，客户端会在当前技能放完后再放",
		Parameters			= "caster: 施法者，skillID: 技能ID",
		Example				= "RequestClientSkill($caster, 100)"
		)]
	public class RequestClientSkill : IExpression, IFunction
	{
        private IExpression[] parameters;

        public RequestClientSkill() { }

        public bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 2)
				return false;
			this.parameters = parameters;
			return true;
        }

		public void Execute(Runtime rt)
		{
			Process proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (proc is CastSkillProcess &&
				(proc as CastSkillProcess).Stage == SkillSource.Server)
				return;

			CUnit caster;
			rt.GetParam<CUnit>(parameters[0], out caster);

			ushort skillID;
			rt.GetParam<ushort>(parameters[1], out skillID);
			// caster is used without a null check, so the first argument has to evaluate to a
			// unit.
			ILearnedSkill skillCaster = caster.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;

			if (null != skillCaster)
			{
				skillCaster.CastSkill(skillID);
			}
		}

		public object Value
		{
			get { return null; }
		}
	}
}

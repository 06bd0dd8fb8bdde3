/*
 * Script function that overwrites one attribute of a unit, with no way to undo it. Execute skips
 * everything while the current process is a cast-skill process in the Server stage. Otherwise it
 * evaluates all three arguments and only then checks the unit for null.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.unit;
using GameCore;
using core.process;
using core.skill;

namespace core.script.function
{
	[Document(
		Name				= "SetAttribute",
		Prototype			= "SetAttribute(var $unit, var $attr, var $value)",
		Description			= "设置目标的属性值",
		Parameters			= "unit：需要设置的目标，attr：需要设置的属性，value：属性值",
		Example				= "SetAttribute($target, Eattribute.ATTR_HP, 100)"
	)]
    public class SetAttribute : IExpression, IFunction
    {
		private CUnit unit;
		private EAttribute attribute;
		private int result;

         private IExpression[] parameters;
         public SetAttribute() { }

         public bool Init(IExpression[] parameters)
         {
			 if (parameters.Length != 3)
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

			 rt.GetParam<CUnit>(parameters[0], out unit);
			 rt.GetParam<EAttribute>(parameters[1], out attribute);
			 double value;
			 rt.GetParam<double>(parameters[2], out value);
			 if (null == unit)
			 {
				 // A null unit sets result to 0, so Value reads 0 rather than an earlier result.
				 result = 0;
				 return;
			 }
			 IAttributes attributes = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
			 // The double is truncated toward zero by the int cast, and result is read back from
			 // the attribute rather than copied from value.
			 attributes[attribute] = (int)value;
			 result = attributes[attribute];
		 }

		public object Value { get { return result; } }
	}
}

/*
 * Moves one segment fence of a unit's segmental attribute and can undo the move. Do follows the
 * unit, its Attribute component and the segmental attribute for the given kind, then changes the
 * fence at the given index. Undo swaps the new fence back for the old one. A missing link, or the
 * Server-stage cast-skill guard, leaves the fences unchanged.
 */
using System;
using core.script.expression;
using core.script.statement;
using GameCore;
using core.unit;
using core.process;
using core.skill;

namespace core.script.function
{
	[Document(
		Name				= "SetAttributeFence",
		Prototype			= "SetAttributeFence(var $unit, var $attr, var $index, var $fence)",
		Description			= "修改属性分段上限",
		Parameters			= "unit：被修改的对象，attr：被修改的属性（目前只有耐受值），index：要修改的段数，fence：该段上限值",
		Example				= "SetAttributeFence($caster, EAttribute.ATTR_TOLERANCE, 1, 100)")]
	public class SetAttributeFence : UndoableFunction
	{
		private IExpression[] parameters;
		private SegmentalAttribute sa;
		private int newFence;
		private int oldFence;

		public SetAttributeFence() { }

        public override void Do(Runtime rt)
        {
			Process proc = CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			if (proc is CastSkillProcess &&
				(proc as CastSkillProcess).Stage == SkillSource.Server)
				return;

			CUnit unit;
			rt.GetParam<CUnit>(parameters[0], out unit);
			if (null != unit)
			{
				IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
				if (null != attr)
				{
					EAttribute att;
					rt.GetParam<EAttribute>(parameters[1], out att);
					sa = attr.GetSegmentalAttribute(att);

					if (null != sa)
					{
						int idx;
						rt.GetParam<int>(parameters[2], out idx);
						// Index 0 is never changed because the new fence is computed from the one
						// before it. An index outside 1 to Count-1 sets sa to null, so Undo then
						// does nothing.
						if (idx > 0 && sa.Fences.Count > idx)
						{
							oldFence = sa.Fences[idx];
							int prevFence = sa.Fences[idx - 1];
							int newDelta;
							rt.GetParam<int>(parameters[3], out newDelta);
							// The fence argument is an offset from the previous fence, not an
							// absolute value. With fences 0, 100, 250, index 2 and fence 50,
							// oldFence is 250 and newFence is 100 + 50 = 150.
							newFence = prevFence + newDelta;
							sa.SetFence(idx, newFence);
						}
						else
						{
							sa = null;
						}
					}
				}
			}
        }

		public override void Undo(Runtime rt)
		{
			if (null != sa)
			{
				// The fence is removed and re-added by value rather than set at an index.
				sa.RemoveFence(newFence);
				sa.AddFence(oldFence);
			}
		}


		public override bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 4)
				return false;
			this.parameters = parameters;
			return true;
		}

		public override object Value { get { return null; } }

		public override object Clone()
		{
			SetAttributeFence func = new SetAttributeFence();
			func.sa = sa;
			func.newFence = newFence;
			func.oldFence = oldFence;
			return func;
		}
	}
}

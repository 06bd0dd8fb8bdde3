/*
 * Sets the scale of a unit's bounding box and can put the old scale back. Do keeps the BoundingBox
 * component and its previous Scale in fields. Undo writes that Scale back when a box was found,
 * and Clone copies just those two fields. Do does nothing while the current process is a
 * cast-skill process in the Server stage.
 */
using core.script.expression;
using core.script.statement;
using GameCore;
using core.unit;
using core.process;
using core.skill;

namespace core.script.function
{
	[Document(
		Name				= "ScaleUnit",
		Prototype			= "ScaleUnit(var $unit, var $scale)",
		Description			= "缩放模型",
		Return				= "模型半径",
		Parameters			= "unit: 目标，scale: 缩放系数",
		Example				= "ScaleUnit($caster, 1.2"
	)]
	public class ScaleUnit : UndoableFunction
	{
        private IExpression[] parameters;
		private BoundingBox bbox;
		private float oldScale;

		public ScaleUnit() { }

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
				bbox = unit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;

				if (null != bbox)
				{
					float scale = 1.0f;
					rt.GetParam<float>(parameters[1], out scale);
					oldScale = bbox.Scale;
					bbox.Scale = scale;
				}
			}
        }

		public override void Undo(Runtime rt)
		{
			if (null != bbox)
				bbox.Scale = oldScale;
		}

        public override bool Init(IExpression[] parameters)
        {
			if (parameters.Length != 2)
				return false;
            this.parameters = parameters;
            return true;
        }

		/// <summary>
		/// Value reports the box's Radius after scaling, or 0 when no bounding box has been found.
		/// </summary>
		public override object Value { get { return null != bbox ? bbox.Radius : 0; } }

		public override object Clone()
		{
			ScaleUnit func = new ScaleUnit();
			func.bbox = bbox;
			func.oldScale = oldScale;
			return func;
		}
	}
}

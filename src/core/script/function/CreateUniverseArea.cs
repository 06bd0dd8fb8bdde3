/*
 * Gives scripts the shared UniverseArea instance as an area value. Init accepts any arguments,
 * Execute does nothing, and Value returns the same instance every time, so no state is kept per
 * call.
 */
using core.area;
using core.script.expression;
using core.script.statement;
using core.skill;
using core.unit;
using GameCore;

namespace core.script.function {
	[Document(Name = "CreateUniverseArea",
	          Prototype = "CreateUniverseArea()",
	          Description = "创建宇宙区域（一定选中）",
	          Return = "区域对象",
	          Example = "CreateUniverseArea()")]
	public class CreateUniverseArea : IExpression, IFunction, IStatement {
		public CreateUniverseArea() {
		}
		
		public bool Init(IExpression[] parameters) {
			return true;
		}

		public object Value {
			get { return UniverseArea.Instance; }
		}

		public void Execute(Runtime rt) {
		}
	}
}

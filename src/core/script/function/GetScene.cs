/*
 * Script function that returns the CScene a unit is in. Init keeps the single argument expression.
 * Each Execute clears the cached scene, resolves the argument as a CUnit and copies its Scene, so
 * Value yields null when the argument is null or the unit's Scene is null.
 */
using core.script.expression;
using core.script.statement;
using GameCore;

namespace core.script.function
{
    [DocumentAttribute(Name = "GetScene",
                       Prototype = "GetScene(var $unit)",
                       Description = "获得目标所在的场景",
                       Return = "场景对象",
                       Parameters = "unit: 目标",
                       Example = "GetScene($target)")]
    public class GetScene : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetScene() { }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="parameters">参数表达式array</param>
        /// <returns>成功返回true, 失败返回false</returns>
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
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
                return scene;
            }
        }

        public void Execute(Runtime rt)
        {
            // Without this reset, a null argument would return the scene found by the previous
            // call.
            scene = null;
            CUnit target;
            rt.GetParam<CUnit>(parameters[0], out target);
            if (target != null)
            {
                scene = target.Scene;
            }
        }

        private IExpression[] parameters;
        private CScene scene;
    }
}

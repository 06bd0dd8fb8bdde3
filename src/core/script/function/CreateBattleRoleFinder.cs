/*
 * Script function that hands scripts the BattleRoleFinder instance. It ignores its arguments, and
 * its Execute does nothing. Value returns BattleRoleFinder.Instance as it stands when read.
 */
namespace core.script.function
{
    using core.skill;
    using core.script.expression;
    using core.script.statement;
    using core.trigger;
    using core.buff;

    /// <summary>
    /// 创建出场英雄查找器
    /// </summary>
    [Document(Name = "CreateBattleRoleFinder", Prototype = "CreateBattleRoleFinder()",
        Description = "创建出场英雄查找器", Return = "查找器对象", Example = "CreateBattleRoleFinder()")]
    public class CreateBattleRoleFinder : IFunction
    {
        #region IFunction Members

        public bool Init(IExpression[] parameters)
        {
            // Accepts any argument count, including none.
            return true;
        }

        public object Value
        {
            get
            {
                return BattleRoleFinder.Instance;
            }
        }

        public void Execute(Runtime rt)
        {
        }

        #endregion
    }
}

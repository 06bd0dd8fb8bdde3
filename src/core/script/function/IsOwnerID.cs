/*
 * Script predicate for whether an ID owns a unit, directly or through a chain of owners: Execute
 * reads the unit and a uint ID, compares the unit's OwnerID, then walks up Owner links comparing
 * each OwnerID.
 */
using GameCore;

namespace core.script.function
{
    using script.expression;
    using script.statement;

    [DocumentAttribute(Name = "IsOwnerID", Prototype = "IsOwnerID(var $unit, var $id)",
        Description = "判断ID是否为目标的主人", Return = "true: 是，false: 否",
        Parameters = "unit: 目标；id: unit id", Example="IsOwnerID($target, 1)")]
    public class IsOwnerID : IFunction
    {
        IExpression[] parameters;
        bool result;
        #region IFunction 成员

        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 2)
                return false;

            this.parameters = parameters;

            return true;
        }

        #endregion

        #region IExpression 成员

        public object Value
        {
            get { return result; }
        }

        #endregion

        #region IStatement 成员

        public void Execute(Runtime rt)
        {
            result = false;

            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            uint ownerid;
            rt.GetParam<uint>(parameters[1], out ownerid);
            // A missing unit returns with result already false.
            if (unit == null)
                return;
            if (unit.OwnerID == ownerid)
            {
                result = true;
            }
            else 
            {
                var owner = unit.Owner;
                int i = 0;
                // i++ < 5 allows at most five steps up, so OwnerID is compared on unit.Owner and
                // up to five further ancestors; a null owner ends the walk and yields false.
                while (owner != null && owner.OwnerID != ownerid && i++ < 5)
                {
                    owner = owner.Owner;
                }

                result = owner != null && owner.OwnerID == ownerid;
            }
            
        }

        #endregion
    }
}

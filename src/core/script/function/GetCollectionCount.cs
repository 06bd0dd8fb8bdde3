/*
 * Script function that gives the number of members in a collection argument, such as the result of
 * GetBattleRoles in the attribute example. The argument is read through the non-generic
 * ICollection interface, so arrays, List<T> and other types that implement ICollection qualify.
 * Execute caches the count and Value returns it.
 */
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;
using System.Collections;

namespace core.script.function
{
    [DocumentAttribute(Name = "GetCollectionCount", Prototype = "GetCollectionCount(var $collection)",
        Description = "获得集合成员数量",
        Return = "数量",
        Parameters = "collection: 集合对象",
        Example = "GetCollectionCount(GetBattleRoles())")]
    public class GetCollectionCount : IExpression, IFunction
    {
        public GetCollectionCount() {}
        
        public object Value
        {
            get
            {
                return count;
            }
        }
        
        public bool Init(IExpression[] parameters)
        {
            if (parameters.Length != 1)
            {
                return false;
            }

            this.parameters = parameters;
            return true;
        }
        
        public void Execute(Runtime rt)
        {
            ICollection arr;
            rt.GetParam<ICollection>(parameters[0], out arr);
            // An empty collection gives 0.
            count = arr.Count;
        }
        
        private IExpression[] parameters;
        private int count;
    }
}

/*
 * Script function that exposes a unit's Storage component as the IDictionary returned by
 * GetInternalStorage. Execute clears the result, resolves the unit and fetches the component. If
 * the component is present, it stores the dictionary, and Value hands that dictionary to the
 * script.
 */
using System.Collections.Generic;
using core.script.expression;
using core.script.statement;
using GameCore;
using core.skill;
using System.Collections;
using core.unit;

namespace core.script.function
{
    /// <summary>
    /// 找出目标所拥有的存储空间
    /// </summary>
    [DocumentAttribute(Name = "GetStorage",
                       Prototype = "GetStorage(var $unit)",
                       Description = "获取目标身上的存储空间",
                       Return = "存储空间",
                       Parameters = "unit: 目标",
                       Example = "var $storage := GetStorage($caster); var $id := $storage.ID")]
    public class GetStorage : IExpression, IFunction
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public GetStorage() { }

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
            // Cleared first so that a null unit, or a unit without Storage, yields null instead of
            // a dictionary from an earlier call.
            storage = null;
            CUnit unit;
            rt.GetParam<CUnit>(parameters[0], out unit);
            if (unit == null)
            {
                return;
            }

            // Only a Storage instance is accepted; the 'as' cast gives null for any other
            // component type.
            Storage store = unit.GetComponent(EUnitComponentType.Storage) as Storage;
            if (store != null)
            {
                storage = store.GetInternalStorage();
            }
        }

        public object Value
        {
            get
            {
                return storage;
            }
        }

        private IExpression[] parameters;
        private IDictionary storage;
    }
}

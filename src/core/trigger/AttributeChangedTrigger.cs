/*
 * Activates each time a chosen attribute of an attribute component changes to a value that
 * Comparer accepts, or on any change when Comparer is null. Installing subscribes to the
 * component's change event and also tests the current value once, so a value that already
 * qualifies fires at once. The trigger never calls Deactivate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using core.unit;
using GameCore;

namespace core.trigger
{
    /** @brief 属性变化(满足指定条件)时激活触发器 */
    public class AttributeChangedTrigger : Trigger
    {
        public IAttributes Attributes { get; private set; }
        public EAttribute AttributeType { get; private set; }
        public Predicate<int> Comparer { get; private set; }

        /// <summary>
        /// Looks up the unit's attribute component with as. A unit without one leaves Attributes
        /// null, and installing then throws NullReferenceException.
        /// </summary>
        public AttributeChangedTrigger(CUnit target, EAttribute type, Predicate<int> comparer)
            : this((target.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes), type, comparer)
        {
        }

        public AttributeChangedTrigger(core.unit.IAttributes attributes, EAttribute type, Predicate<int> comparer)
            : base(TriggerType.AttributeChanged)
        {
            this.Attributes = attributes;
            this.AttributeType = type;
            this.Comparer = comparer;
        }

        protected override bool OnInstalling()
        {
            Attributes.OnAttributeChanged += new core.unit.AttributeChangedHandler(attr_OnAttributeChanged);
            if (Comparer == null || Comparer(Attributes[AttributeType]))
                Activate(Attributes[AttributeType]);
            return true;
        }

        private void attr_OnAttributeChanged(object sender, AttributeChangedArg e)
        {
            if (e.Attribute == AttributeType)
            {
                if (Comparer == null || Comparer(e.NewValue))
                    Activate(Attributes[AttributeType]);
            }
        }

        protected override bool OnUninstalling()
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            Attributes.OnAttributeChanged -= new core.unit.AttributeChangedHandler(attr_OnAttributeChanged);
            return true;
        }

    }
}

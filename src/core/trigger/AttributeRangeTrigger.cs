/*
 * Edge-triggered: activates when the watched attribute enters the inclusive range Min..Max and
 * deactivates when it leaves. inRange records whether the last entry was accepted. Repeated
 * changes inside the range therefore fire nothing, and a refused activation lets the next in-range
 * change try again.
 */
using System;
using core.unit;
using GameCore;

namespace core.trigger
{
    /** @brief 属性值在指定区间时激活触发器 */
    public class AttributeRangeTrigger : Trigger
    {
        public IAttributes Attributes { get; private set; }
        public EAttribute AttributeType { get; private set; }
        public int Min { get; private set; }
        public int Max { get; private set; }
        /// <summary>
        /// Flips only when Activate or Deactivate returns true. With Min 0 and Max 30, a change
        /// 50→20 activates, 20→10 does nothing and 10→40 deactivates.
        /// </summary>
        private bool inRange;

        public AttributeRangeTrigger(CUnit target, EAttribute type, int min, int max)
            : this(target.GetComponent(EUnitComponentType.Attribute) as core.unit.IAttributes, type, min, max)
        {
        }

        public AttributeRangeTrigger(core.unit.IAttributes attributes, EAttribute type, int min, int max)
            : base(TriggerType.AttributeRange)
        {
            this.Attributes = attributes;
            this.AttributeType = type;
            // If Min exceeds Max, no value is in range and the trigger never activates.
            this.Min = min;
            this.Max = max;
            this.inRange = false;
        }

        protected override bool OnInstalling()
        {
            Attributes.OnAttributeChanged += new core.unit.AttributeChangedHandler(attr_OnAttributeChanged);
            // Tests the value present at install time, so a unit already inside the range
            // activates without waiting for a change.
            if (Attributes[AttributeType] >= Min && Attributes[AttributeType] <= Max)
            {
                if (Activate(Attributes[AttributeType]))
                    inRange = true;
            }
            return true;
        }

        private void attr_OnAttributeChanged(object sender, AttributeChangedArg e)
        {
            if (e.Attribute == AttributeType)
            {
                if (e.NewValue >= Min && e.NewValue <= Max)
                {
                    if (!inRange)
                    {
                        if (Activate(e.NewValue))
                            inRange = true;
                    }
                }
                else
                {
                    if (inRange)
                    {
                        // A false return leaves inRange set, so the next out-of-range change
                        // retries the deactivation.
                        if (Deactivate())
                            inRange = false;
                    }
                }
            }
        }

        protected override bool OnUninstalling()
        {
            Attributes.OnAttributeChanged -= new core.unit.AttributeChangedHandler(attr_OnAttributeChanged);
            return true;
        }
    }
}

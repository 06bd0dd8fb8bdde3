/*
 * Two event argument types carrying an attribute with its old and new values. AttributeChangingArg
 * gives NewValue and Cancel public setters, so handlers can write them. AttributeChangedArg is
 * read-only once built.
 */
using System;
using core;

namespace core.unit
{
    public class AttributeChangingArg : EventArgs
    {
        public AttributeChangingArg(EAttribute attribute, int oldValue, int newValue)
        {
            Attribute = attribute;
            OldValue = oldValue;
            NewValue = newValue;
            // Cancel starts false and stays false unless a handler sets it.
            Cancel = false;
        }

        #region 属性

        public EAttribute Attribute { get; private set; }

        public int OldValue { get; private set; }

        /// <summary>
        /// Unlike Attribute and OldValue, this has a public setter.
        /// </summary>
        public int NewValue { get;  set; }

        public bool Cancel { get; set; }

        #endregion
    }

    public class AttributeChangedArg : EventArgs
    {
        public AttributeChangedArg(EAttribute attribute, int oldValue, int newValue)
        {
            Attribute = attribute;
            OldValue = oldValue;
            NewValue = newValue;
        }

        #region 属性

        public EAttribute Attribute { get; private set; }

        public int OldValue { get; private set; }

        public int NewValue { get; private set; }

        #endregion
    }
}

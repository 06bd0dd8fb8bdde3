/*
 * Gives each unit a free-form store of objects keyed by string. Reading a missing key yields null
 * instead of throwing, and writing replaces any existing value. Init binds the owner and reports
 * failure for a null unit, and PostInit empties the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameCore;

namespace core.unit
{
    class Storage : IUnitComponent
    {
        public EUnitComponentType Type { get { return EUnitComponentType.Storage; } }
        public CUnit Owner { get; private set; }

        private Dictionary<string, object> table = new Dictionary<string, object>();

        public object this[string key]
        {
            get
            {
                object val = null;
                // TryGetValue leaves val null on a miss, so a stored null and an absent key look
                // the same to callers.
                this.table.TryGetValue(key, out val);
                return val;
            }
            set
            {
                this.table[key] = value;
            }
        }

        public Storage() { }

        public bool Init(CUnit unit)
        {
            this.Owner = unit;
            return (this.Owner != null);
        }

        public void PostInit()
        {
            this.table.Clear();
        }

        public void UnInit()
        {

        }

        /// <summary>
        /// This returns the live dictionary, not a copy, so changes made through it show up in the
        /// indexer.
        /// </summary>
        public IDictionary GetInternalStorage()
        {
            return this.table;
        }
    }
}

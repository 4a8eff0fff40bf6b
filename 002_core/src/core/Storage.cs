/*
 * Holds arbitrary named values for one unit as a unit component. Reading a missing key gives null,
 * writing adds or replaces a value, and PostInit empties the table. GetInternalStorage hands out
 * the live dictionary, so changes made through it show up in the indexer.
 */
using System;
using System.Collections.Generic;
using GameCore;

namespace core
{
    namespace unit
    {
        class Storage : IUnitComponent
        {
            Dictionary<String, Object> table = new Dictionary<string, object>();
            public EUnitComponentType Type
            {
                get { return EUnitComponentType.Storage; }
            }

            public CUnit Owner { get; private set; }

            public object this[String key]
            {
                get 
                {
                    Object o = null;
                    this.table.TryGetValue(key, out o);  
                    return o;
                }
                set { this.table[key] = value; }
            }

            public bool Init(CUnit unit)
            {
                Owner = unit;
                // Init fails only when no unit is given.
                return Owner != null;
            }

            public void PostInit()
            {
                this.table.Clear();
            }

            public void UnInit()
            {

            }

            public System.Collections.IDictionary GetInternalStorage()
            {
                return this.table;
            }
        }
    }
}

/*
 * A string-keyed dictionary whose ListIn adds an entry only when the key is absent, so the first
 * value stored for a key is kept.
 */
using System;
using System.Collections.Generic;

namespace AlreNix
{
    class ContDictionary : Dictionary<String, FrmSearch.ArpClamp>
    {
        public bool ListIn(string Key, FrmSearch.ArpClamp Value)
        {
            if (!ContainsKey(Key))
            {
                Add(Key, Value);
            }

            return false;
        }

    }
}

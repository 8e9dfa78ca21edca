/*
 * Maps two, three or four keys to a value by nesting dictionaries. Each level is a Dictionary from
 * its first key to the structure keyed by the remaining keys, and each larger class nests the next
 * smaller one. Setters and Add create missing inner levels on demand, so a write never needs a
 * prior check. The getters report a miss in different ways, as the comments below show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Module
{

    /// <summary>
    /// Each key1 owns a Dictionary&lt;K2, V&gt;. A single-argument this[key1] reaches the base
    /// indexer, not the two-key one.
    /// </summary>
    public class MultiKeyDictionary<K1, K2, V> : Dictionary<K1, Dictionary<K2, V>>
    {
        public MultiKeyDictionary()
        {
        }

        public new V this[K1 key1, K2 key2]
        {
            get
            {
                // Throws ArgumentOutOfRangeException when either key is absent, instead of the
                // KeyNotFoundException the base indexer would raise.
                if (!ContainsKey(key1) || !this[key1].ContainsKey(key2))
                    throw new System.ArgumentOutOfRangeException();

                return base[key1][key2];
            }
            set
            {
                if (!ContainsKey(key1))
                    this[key1] = new Dictionary<K2, V>();

                this[key1][key2] = value;
            }
        }

        public void Add(K1 key1, K2 key2, V value)
        {
            // Unlike Dictionary.Add, this overwrites an existing (key1, key2) pair instead of
            // throwing.
            if (!ContainsKey(key1))
                this[key1] = new Dictionary<K2, V>();

            this[key1][key2] = value;
        }

        public bool ContainsKey(K1 key1, K2 key2)
        {
            return ContainsKey(key1) && this[key1].ContainsKey(key2);
        }

        public new IEnumerable<V> Values
        {
            get
            {
                // Flattens every inner dictionary, so {a:{x:1,y:2}, b:{x:3}} yields 1, 2 and 3.
                // The three- and four-key classes keep the base Values, which hold inner
                // dictionaries.
                return base.Values.SelectMany(baseDic =>
                    baseDic.Keys, (baseDic, baseKey) => baseDic[baseKey]);
            }
        }
    }

    public class MultiKeyDictionary<K1, K2, K3, V> : Dictionary<K1, MultiKeyDictionary<K2, K3, V>>
    {
        public MultiKeyDictionary()
        {
        }

        public new V this[K1 key1, K2 key2, K3 key3]
        {
            get
            {
                // Returns default(V) only when key1 is absent. A missing key2 or key3 under an
                // existing key1 reaches the two-key getter, which throws.
                return ContainsKey(key1) ? this[key1][key2, key3] : default(V);
            }
            set
            {
                if (!ContainsKey(key1))
                    this[key1] = new MultiKeyDictionary<K2, K3, V>();

                this[key1][key2, key3] = value;
            }
        }

        public void Add(K1 key1, K2 key2, K3 key3, V value)
        {
            if (!ContainsKey(key1))
                this[key1] = new MultiKeyDictionary<K2, K3, V>();

            this[key1, key2, key3] = value;
        }

        public bool ContainsKey(K1 key1, K2 key2, K3 key3)
        {
            return ContainsKey(key1) && this[key1].ContainsKey(key2, key3);
        }

    }
    public class MultiKeyDictionary<K1, K2, K3, K4, V> : Dictionary<K1, MultiKeyDictionary<K2, K3, K4, V>>
    {
        public MultiKeyDictionary()
        {
        }

        public new V this[K1 key1, K2 key2, K3 key3, K4 key4]
        {
            get
            {
                return ContainsKey(key1) ? this[key1][key2, key3, key4] : default(V);
            }
            set
            {
                if (!ContainsKey(key1))
                    this[key1] = new MultiKeyDictionary<K2, K3, K4, V>();

                this[key1][key2, key3, key4] = value;
            }
        }

        public void Add(K1 key1, K2 key2, K3 key3, K4 key4, V value)
        {
            if (!ContainsKey(key1))
                this[key1] = new MultiKeyDictionary<K2, K3, K4, V>();

            this[key1][key2, key3, key4] = value;
        }

        /// <summary>
        /// Checks the outer key first, so the inner lookup never runs on a missing branch.
        /// </summary>
        public bool Containskey(K1 key1, K2 key2, K3 key3, K4 key4)
        {
            return ContainsKey(key1) && this[key1].ContainsKey(key2, key3, key4);
        }
    }
}

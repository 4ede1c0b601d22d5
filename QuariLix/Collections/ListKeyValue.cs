/*
 * Insertion-ordered key/value pairs in which a key may repeat but an identical pair is kept once;
 * the hash set filters additions and the list keeps their order.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuariLix.Collections
{
    /// <summary>
    /// An ordered list of key/value pairs in which a key may occur more than once
    /// </summary>
    public class ListKeyValue<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly List<KeyValuePair<TKey, TValue>> pairs = new List<KeyValuePair<TKey, TValue>>();
        private readonly HashSet<KeyValuePair<TKey, TValue>> addedPairs = new HashSet<KeyValuePair<TKey, TValue>>();

        public ListKeyValue(UniquenessMode uniquenessMode)
        {
        }

        public void Add(TKey key, TValue value)
        {
            var pair = new KeyValuePair<TKey, TValue>(key, value);
            // HashSet.Add returns false for a pair equal to one already added, so Add("a",1) twice
            // keeps one entry, while Add("a",2) is kept as well.
            if (addedPairs.Add(pair))
            {
                pairs.Add(pair);
            }
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return pairs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

/*
 * Fixed-capacity least-recently-used cache. A dictionary maps each key to its node in a linked
 * list, and that list runs from the least recently used entry at the front to the most recent at
 * the back. Get moves a hit to the back, and Add evicts the front entry once the count reaches
 * capacity.
 */
using System.Collections.Generic;

public class LRUCache<K, V> : ICacheProvider<K, V>
{
    int capacity;
    Dictionary<K, LinkedListNode<LRUCacheItem>> cacheMap = new Dictionary<K, LinkedListNode<LRUCacheItem>>();
    LinkedList<LRUCacheItem> lruList = new LinkedList<LRUCacheItem>();

    public LRUCache(int capacity)
    {
        this.capacity = capacity;
    }

    public V Get(K key)
    {
        LinkedListNode<LRUCacheItem> node;
        if (cacheMap.TryGetValue(key, out node))
        {
            V value = node.Value.value;
            // Moving the node to the back marks it most recently used.
            lruList.Remove(node);
            lruList.AddLast(node);
            return value;
        }
        return default(V);
    }

    public void Add(K key, V val)
    {
        // With capacity 2 holding A then B, adding C drops A, unless Get(A) ran after B was added,
        // in which case B goes.
        if (cacheMap.Count >= capacity)
        {
            RemoveFirst();
        }

        LRUCacheItem cacheItem = new LRUCacheItem(key, val);
        LinkedListNode<LRUCacheItem> node = new LinkedListNode<LRUCacheItem>(cacheItem);
        lruList.AddLast(node);
        // A key already present makes Dictionary.Add throw.
        cacheMap.Add(key, node);
    }

    private void RemoveFirst()
    {
        LinkedListNode<LRUCacheItem> node = lruList.First;
        lruList.RemoveFirst();

        cacheMap.Remove(node.Value.key);
    }

    class LRUCacheItem
    {
        public K key;
        public V value;

        public LRUCacheItem(K k, V v)
        {
            key = k;
            value = v;
        }
    }
}

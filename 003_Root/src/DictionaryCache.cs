/*
 * Caches values under a fixed-length prefix of each string key, so each prefix holds at most one
 * entry. The full key is stored with the value so that a lookup whose prefix matches but whose key
 * differs counts as a miss.
 */
using System.Collections.Generic;

internal class DictionaryCache<V> : ICacheProvider<string, V>
{
    private class CollisionNode
    {
        public readonly V value;
        public readonly string key;

        public CollisionNode(V value, string key)
        {
            this.value = value;
            this.key = key;
        }
    }

    private readonly Dictionary<string, CollisionNode> cache = new Dictionary<string, CollisionNode>();
    private readonly int cacheKeyLength;

    public DictionaryCache(int cacheKeyLength)
    {
        this.cacheKeyLength = cacheKeyLength;
    }

    public void Add(string key, V value)
    {
        // A key shorter than cacheKeyLength makes Substring throw.
        var cachekey = key.Substring(0, cacheKeyLength);
        var collisionNode = new CollisionNode(value, key);
        // Overwrites any entry with the same prefix, so a later key evicts an earlier one that
        // shares it.
        cache[cachekey] = collisionNode;
    }

    public V Get(string key)
    {
        var cachekey = key.Substring(0, cacheKeyLength);

        if (cache.ContainsKey(cachekey))
        {
            var collisionNode = cache[cachekey];
            // A matching prefix with a different full key falls through and returns default.
            if (collisionNode.key == key)
            {
                return collisionNode.value;
            }
        }

        return default(V);
    }
}

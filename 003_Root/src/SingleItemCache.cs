/*
 * Cache holding a single entry. Each Add replaces it, and Get returns default unless the key
 * matches exactly.
 */
using System;

class SingleItemCache<V> : ICacheProvider<String, V>
{
    String key;
    V value;

    public void Add(String key, V value)
    {
        this.key = key;
        this.value = value;
    }

    public V Get(String key)
    {
        if (this.key == key)
        {
            return this.value;
        }

        return default(V);
    }
}

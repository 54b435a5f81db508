/// <summary>
/// Minimal cache contract: store a value under a key and read it back.
/// </summary>
interface ICacheProvider<K, V>
{
    V Get(K key);
    void Add(K key, V value);
}

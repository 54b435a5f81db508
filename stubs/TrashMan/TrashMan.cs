// Stand-in for the TrashMan object pool (no engine here): spawn hands out pooled or new instances, despawn takes them back.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public sealed class TrashManRecycleBin
{
    public GameObject prefab;

    internal readonly Stack<GameObject> pooled = new Stack<GameObject>();
}

public class TrashMan : MonoBehaviour
{
    private static TrashMan s_instance;

    public List<TrashManRecycleBin> recycleBinCollection = new List<TrashManRecycleBin>();

    private readonly Dictionary<GameObject, TrashManRecycleBin> m_spawned = new Dictionary<GameObject, TrashManRecycleBin>();

    /// <summary>The live pool; one is made on first use when the scene has none.</summary>
    public static TrashMan instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<TrashMan>() ?? new GameObject("TrashMan").AddComponent<TrashMan>();
            }
            return s_instance;
        }
    }

    private void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }
    }

    private TrashManRecycleBin BinFor(GameObject prefab)
    {
        foreach (TrashManRecycleBin bin in recycleBinCollection)
        {
            if (bin.prefab == prefab)
            {
                return bin;
            }
        }
        TrashManRecycleBin created = new TrashManRecycleBin { prefab = prefab };
        recycleBinCollection.Add(created);
        return created;
    }

    /// <summary>Hands out a pooled instance of the prefab (activated), or a new one.</summary>
    public static GameObject spawn(GameObject go)
    {
        TrashMan pool = instance;
        TrashManRecycleBin bin = pool.BinFor(go);
        GameObject spawned = null;
        while (bin.pooled.Count > 0 && spawned == null)
        {
            spawned = bin.pooled.Pop();
        }
        if (spawned == null)
        {
            spawned = Instantiate(go);
            spawned.name = go.name;
        }
        spawned.SetActive(true);
        pool.m_spawned[spawned] = bin;
        return spawned;
    }

    /// <summary>Takes an instance back into its bin (deactivated); an object the pool never spawned is destroyed.</summary>
    public static void despawn(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        TrashMan pool = instance;
        if (pool.m_spawned.TryGetValue(go, out TrashManRecycleBin bin))
        {
            pool.m_spawned.Remove(go);
            go.SetActive(false);
            bin.pooled.Push(go);
        }
        else
        {
            Destroy(go);
        }
    }
}

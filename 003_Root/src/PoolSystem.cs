/*
 * Registers card, token, expanded-view and glow prefabs with the TrashMan pool at startup, then
 * routes object creation and removal through it. When Populate is set, Awake adds one recycle bin
 * per listed prefab, so TrashMan has a bin for each of them before anything spawns. The
 * Instantiate and Destroy overloads use Unity's method names but call TrashMan.spawn and
 * TrashMan.despawn. The delayed Destroy waits in a coroutine on this component before despawning.
 * TokenPrefabsUp and TempCardHidden get no bin here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolSystem : Singleton<PoolSystem>
{
    #region VAR
    public bool Populate;

    [Space(20)]
    public GameObject[] CardPrefabs;
    public GameObject CardHidePrefab;

    [Space(20)]
    public GameObject[] TokenPrefabs;
    public GameObject[] TokenPrefabsUp;
    public GameObject TokenHidePrefab;
    public GameObject TempCardHidden;

    [Space(20)]
    public GameObject[] ExpandViewCardsPrefabs;

    [Space(20)]
    public GameObject GlowTransformPrefab;

    #endregion

    public override void Awake () 
    {
        // The singleton base setup runs before any bins are registered.
        base.Awake ();
        // With Populate false, no bins are added here.
        if (Populate)
        {
            // The variable is reused, but a new bin is created before each Add, so every bin keeps
            // its own prefab.
            TrashManRecycleBin poolInfo;
            /////////////////
            /// CARDS
            /////////////////
            foreach(GameObject prefab in CardPrefabs) 
            {
                poolInfo = new TrashManRecycleBin ();
                poolInfo.prefab = prefab;
                TrashMan.instance.recycleBinCollection.Add (poolInfo);
            }
            // The hidden-card prefab gets its own bin after the face-card prefabs.
            poolInfo = new TrashManRecycleBin ();
            poolInfo.prefab = CardHidePrefab;
            TrashMan.instance.recycleBinCollection.Add (poolInfo);

            /////////////////
            /// TOKENS
            /////////////////
            foreach(GameObject prefab in TokenPrefabs) 
            {
                poolInfo = new TrashManRecycleBin ();
                poolInfo.prefab = prefab;
                TrashMan.instance.recycleBinCollection.Add (poolInfo);
            }
            poolInfo = new TrashManRecycleBin ();
            poolInfo.prefab = TokenHidePrefab;
            TrashMan.instance.recycleBinCollection.Add (poolInfo);

            /////////////////
            /// EXPANDED CARDS
            /////////////////
            foreach(GameObject prefab in ExpandViewCardsPrefabs) 
            {
                poolInfo = new TrashManRecycleBin ();
                poolInfo.prefab = prefab;
                TrashMan.instance.recycleBinCollection.Add (poolInfo);
            }

            /////////////////
            /// GLOW POSITIONS
            /////////////////
            poolInfo = new TrashManRecycleBin ();
            poolInfo.prefab = GlowTransformPrefab;
            TrashMan.instance.recycleBinCollection.Add (poolInfo);
        }
    }
    
    public GameObject Instantiate(GameObject go)
    {
        return TrashMan.spawn(go);
    }

    /// <summary>
    /// Position and rotation are applied after the spawn, so the object starts at whatever
    /// transform the pool returns.
    /// </summary>
    public GameObject Instantiate(GameObject go, Vector3 position, Quaternion rotation)
    {
        GameObject esGO = TrashMan.spawn(go);

        esGO.transform.position = position;
        esGO.transform.rotation = rotation;

        return esGO;
    }

    public void Destroy (GameObject go)
    {
        // A null object is ignored rather than passed to the pool.
        if (go != null)
        {
            TrashMan.despawn (go);
        }
    }

	/// <summary>
	/// Only non-null objects are scheduled; the coroutine runs on this component, so it stops if
	/// this object is deactivated or destroyed.
	/// </summary>
	public void Destroy (GameObject go, float time)
	{
		if (go != null)
		{
			StartCoroutine(DestroyCoroutine(go, time));
		}
	}

	private IEnumerator DestroyCoroutine(GameObject go, float time)
	{
		yield return new WaitForSeconds (time);
		TrashMan.despawn (go);
	}
}

/*
 * Asset pairing a scene name with a song name.
 */
using UnityEngine;

public class SceneData : ScriptableObject
{
    public string scene;
    public string song;
}

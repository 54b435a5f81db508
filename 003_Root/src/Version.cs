/*
 * Serializable asset holding a version string, its numeric parts and one further integer.
 */
using UnityEngine;

[System.Serializable]
public class Version : ScriptableObject {

    public string version;
    public int major;
    public int minor;
    public int patch;

    public int haraldDTO;
}

using UnityEngine;

/// <summary>
/// Get searches the scene if no instance has registered yet. The instance Get found, or else the
/// first to run Awake, wins, and later duplicates destroy their whole GameObject.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T m_instance;
    public bool m_indestructible = false;

    public static T Get
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = GameObject.FindObjectOfType<T>();
            }
            return m_instance;
        }
    }

    public virtual void Awake()
    {
        if (m_instance == null || m_instance == this)
        {
            m_instance = this as T;
            // Must be set before Awake, for example in the inspector, for the instance to survive
            // scene loads.
            if (m_indestructible)
            {
                DontDestroyOnLoad(this);
            }
        }
        else
        {
            Destroy(this.gameObject);
        }

    }
}

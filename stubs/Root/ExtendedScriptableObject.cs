// Stand-in for the studio's Root framework: Root.Utility.ExtendedScriptableObject<T>, a ScriptableObject singleton.
using UnityEngine;

namespace Root.Utility
{
    public abstract class ExtendedScriptableObject<T> : ScriptableObject where T : ExtendedScriptableObject<T>
    {
        private static T instance;

        /// <summary>Created with ScriptableObject.CreateInstance on first access.</summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = CreateInstance<T>();
                }
                return instance;
            }
        }

        protected virtual void Reset()
        {
        }

        protected virtual void OnEnable()
        {
        }
    }
}

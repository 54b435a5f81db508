// Stand-in for Unity's Object.Instantiate (no engine here): deep copy of a GameObject tree, references inside it remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return CloneTree(go, parent);
            }
            if (original is Component c)
            {
                GameObject copy = CloneTree(c.gameObject, parent);
                int index = c.gameObject.m_components.IndexOf(c);
                return copy.m_components[index];
            }
            Object so = original.ShallowCopy();
            so.name = original.name + "(Clone)";
            Engine.Register(so);
            if (so is ScriptableObject)
            {
                Engine.SendMessage(so, "Awake");
                Engine.SendMessage(so, "OnEnable");
            }
            return so;
        }

        private static GameObject CloneTree(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyObject(original, map);
            root.name = original.name + "(Clone)";
            root.transform.AttachRaw(parent);
            foreach (Object copy in map.Values)
            {
                if (copy is Component)
                {
                    Remap(copy, map);
                }
            }
            Engine.RefreshHierarchy(root);
            return root;
        }

        private static GameObject CopyObject(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(true);
            copy.name = original.name;
            copy.tag = original.tag;
            copy.SetActiveRaw(original.activeSelf);
            map[original] = copy;
            Engine.Register(copy);
            foreach (Component c in original.m_components)
            {
                // Copies every field, private and unserialized ones too; Unity's Instantiate
                // copies only serialized fields and leaves the rest at their defaults.
                Component cc = (Component)c.ShallowCopy();
                cc.m_gameObject = copy;
                copy.m_components.Add(cc);
                map[c] = cc;
                if (cc is Transform t)
                {
                    copy.SetTransform(t);
                }
                Engine.Register(cc);
            }
            foreach (Transform child in original.transform.ChildrenSnapshot())
            {
                GameObject childCopy = CopyObject(child.gameObject, map);
                childCopy.transform.AttachRaw(copy.transform);
            }
            return copy;
        }

        private static void Remap(Object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t.Assembly == typeof(Object).Assembly && t.Namespace == "UnityEngine" && (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    object mapped = MapValue(value, f.FieldType, map);
                    if (!ReferenceEquals(mapped, value))
                    {
                        f.SetValue(target, mapped);
                    }
                }
            }
        }

        private static object MapValue(object value, Type fieldType, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : value;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                return unityEvent.CopyForClone();
            }
            if (value is Array array && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(MapValue(copy.GetValue(i), null, map), i);
                }
                return copy;
            }
            Type type = value?.GetType();
            if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(MapValue(item, null, map));
                }
                return copy;
            }
            // Any other reference, such as a serializable class instance, stays shared by original
            // and copy in this stub, while Unity gives the clone its own copy.
            return value;
        }
    }
}

// Stand-in for the game engine (not the engine itself): objects, components and their lifecycle,
// with only the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>
        /// As in the engine, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object otherObject ? this == otherObject : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static bool IsNull(Object target)
        {
            return ReferenceEquals(target, null) || target.destroyed;
        }

        /// <summary>
        /// Takes effect at once: the object compares equal to null and leaves the scene before this
        /// call returns, whereas the engine defers destruction to the end of the current frame; no
        /// OnDestroy is called here.
        /// </summary>
        public static void Destroy(Object target)
        {
            if (IsNull(target))
            {
                return;
            }
            if (target is GameObject gameObject)
            {
                foreach (var child in gameObject.transform.children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                foreach (var component in gameObject.components)
                {
                    component.destroyed = true;
                }
                gameObject.transform.SetParent(null);
                GameObject.scene.Remove(gameObject);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }

        /// <summary>
        /// The host loads one scene a run, so there is no later load for the object to outlive.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectOfType<T>(false);
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
        {
            return Find<T>(includeInactive).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Find<T>(false).ToArray();
        }

        private static IEnumerable<T> Find<T>(bool includeInactive) where T : Object
        {
            return GameObject.scene.ToArray()
                .Where(item => !item.IsAsset && (includeInactive || item.activeInHierarchy))
                .SelectMany(item => item.components.OfType<T>());
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, true, position, rotation);
        }

        /// <summary>
        /// Copies the whole hierarchy with its components; a field that points inside the original
        /// points to the same part of the copy.
        /// </summary>
        private static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            var root = CloneHierarchy(source, copies);
            root.name = source.name + "(Clone)";
            root.transform.SetParent(parent);
            if (placed)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            foreach (var copy in copies.Values.OfType<Component>().Where(copy => !(copy is Transform)))
            {
                for (var type = copy.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(copy, Remap(field.GetValue(copy), copies));
                    }
                }
            }
            Host.Awaken(root);
            return (T)copies[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var component in source.components.Where(component => !(component is Transform)))
            {
                // MemberwiseClone copies every field, private and unserialized ones too, and Remap
                // later replaces only engine objects, arrays and generic lists, so any other class
                // held in a field is shared by original and copy, where the engine copies only
                // serialized fields and deep-copies serialized plain classes.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (var child in source.transform.children)
            {
                CloneHierarchy(child.gameObject, copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object target)
            {
                return copies.TryGetValue(target, out var copy) ? copy : target;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (var i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), copies), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Remap(item, copies));
                }
                return copy;
            }
            return value;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only constructs the object; the engine also calls Awake and OnEnable on a
            // ScriptableObject created this way.
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}

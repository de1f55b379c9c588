// Stand-in for the Unity engine: Object, the base of engine objects, with Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => copy(original, parent, null, Quaternion.identity);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => copy(original, null, position, rotation);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.dying.Add(go);
        }

        /// <summary>
        /// Copies the object, its children and their components. Field values are copied (public
        /// ones of scripts, as Unity serializes them); references into the copied hierarchy point at
        /// the copies.
        /// </summary>
        static T copy<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject go = cloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c) copyFields(c, (Component)pair.Value, map);
            if (parent != null) go.transform.attachTo(parent);
            if (position != null)
            {
                go.transform.position = position.Value;
                go.transform.rotation = rotation;
            }
            Engine.awake(go);
            return (T)map[original];
        }

        static GameObject cloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag;
            go.active = src.active;
            map[src] = go;
            map[src.transform] = go.transform;
            for (int i = 1; i < src.components.Count; i++)
                map[src.components[i]] = go.attach((Component)Activator.CreateInstance(src.components[i].GetType()));
            foreach (Transform child in src.transform.children)
                cloneTree(child.gameObject, map).transform.attachTo(go.transform);
            return go;
        }

        static void copyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !f.IsPublic && t.Assembly != typeof(Object).Assembly) continue;
                    object v = f.GetValue(src);
                    if (v is Object o && map.ContainsKey(o)) v = map[o];
                    else if (v is Object[] items)
                    {
                        var a = (Object[])items.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a[i] != null && map.ContainsKey(a[i])) a[i] = map[a[i]];
                        v = a;
                    }
                    f.SetValue(dst, v);
                }
        }
    }
}

// The start (not part of the game): the generic part of the blank placeholder prefabs and scene parts.
// Unity's prefabs are engine assets that are not in the repo; a placeholder holds the script the code
// expects and, for every serialized field the script binds (public, or [SerializeField] private, in nested
// [Serializable] classes too), a child object named after the field with the component the field's type
// names. Arrays stay empty unless a prefab gives their length; Animations get clips the code picks by
// their order (Clip0, Clip1, ...) and the clips a prefab names; renderers get a plain material;
// textures, sounds and fonts stay missing (null), as a missing asset does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Olympic.Host
{
    public static class PrefabBuilder
    {
        /// <summary>The layer of the NGUI camera and of every popup (Unity's built-in "UI").</summary>
        public const int UILayer = 5;

        /// <summary>The length of a placeholder clip.</summary>
        public const float ClipLength = 0.25f;

        private const int MaxDepth = 4;

        /// <summary>How many clips an animation holds for the code that picks them by index.</summary>
        public const int OrderedClips = 12;
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Registers the prefab at a Resources path: its root holds the script, filled as above; finish,
        /// when given, adds what the prefab's code needs beyond that.
        /// </summary>
        public static void Register(string path, Type script, Action<Component> finish = null)
        {
            EngineLoop.RegisterPrefab(path, root =>
            {
                Component component = Build(root, script);
                if (finish != null)
                {
                    finish(component);
                }
            });
        }

        /// <summary>
        /// A popup prefab under UI/PrefabsNew: on the UI layer, with in and out clips on its animation.
        /// </summary>
        public static void Popup(string name, Type script, Action<Component> finish = null)
        {
            EngineLoop.RegisterPrefab("UI/PrefabsNew/" + name, root =>
            {
                Component component = root.AddComponent(script);
                Panel(component as UIPopupPanel);
                Fill(component, root, 0);
                if (finish != null)
                {
                    finish(component);
                }
            });
        }

        /// <summary>
        /// What every popup has: the UI layer, the NGUI panel that orders it, and on its own object the
        /// animation with its in and out clips (so the clips' events reach the popup's script).
        /// </summary>
        public static void Panel(UIPopupPanel panel)
        {
            if (panel == null)
            {
                return;
            }
            panel.gameObject.layer = UILayer;
            if (panel.GetComponent<UIPanel>() == null)
            {
                panel.gameObject.AddComponent<UIPanel>();
            }
            if (panel.animationObject == null)
            {
                panel.animationObject = panel.gameObject.AddComponent<Animation>();
                panel.inAnimationName = "In";
                panel.outAnimationName = "Out";
                for (int i = 0; i < OrderedClips; i++)
                {
                    Clips(panel.animationObject, "Clip" + i);
                }
                Clips(panel.animationObject, "In", "Out");
            }
        }

        /// <summary>
        /// Adds the script to the object and fills the fields it binds.
        /// </summary>
        public static Component Build(GameObject owner, Type script)
        {
            Component component = owner.GetComponent(script) ?? owner.AddComponent(script);
            Fill(component, owner, 0);
            return component;
        }

        /// <summary>
        /// Fills each serialized field of the target that is still empty with a placeholder part.
        /// </summary>
        public static void Fill(object target, GameObject owner, int depth)
        {
            UIWrapContentsList list = null;
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(Fields))
                {
                    if (!IsSerialized(field))
                    {
                        continue;
                    }
                    object value = field.GetValue(target);
                    if (field.FieldType == typeof(UIScrollView) && IsEmpty(value) && list != null)
                    {
                        // The scroll view of the script's list, as one object in the prefab.
                        field.SetValue(target, list.uiScrollView);
                        continue;
                    }
                    if (field.FieldType.IsArray)
                    {
                        Array array = value as Array ?? System.Array.CreateInstance(field.FieldType.GetElementType(), 0);
                        FillArray(array, field.Name, owner, depth);
                        field.SetValue(target, array);
                    }
                    else if (value == null && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        field.SetValue(target, Activator.CreateInstance(field.FieldType));
                    }
                    else if (IsSerializableStruct(field.FieldType))
                    {
                        Fill(value, Child(owner, field.Name), depth + 1);
                        field.SetValue(target, value);
                    }
                    else if (IsEmpty(value))
                    {
                        object part = Make(field.FieldType, field.Name, owner, depth);
                        if (part != null)
                        {
                            field.SetValue(target, part);
                            list = list ?? part as UIWrapContentsList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives an array field the length the code indexes, each element a placeholder part.
        /// </summary>
        public static void Elements(object target, string fieldName, int length)
        {
            FieldInfo field = Field(target.GetType(), fieldName);
            Array array = System.Array.CreateInstance(field.FieldType.GetElementType(), length);
            GameObject owner = ((Component)target).gameObject;
            FillArray(array, fieldName, owner, 1);
            field.SetValue(target, array);
        }

        /// <summary>
        /// Gives an array field its length and each element the inspector values set here.
        /// </summary>
        public static void Each<T>(object target, string fieldName, int length, Action<T, int> setUp)
        {
            Elements(target, fieldName, length);
            T[] array = Get<T[]>(target, fieldName);
            for (int i = 0; i < array.Length; i++)
            {
                setUp(array[i], i);
            }
        }

        /// <summary>
        /// A serialized field's value (a part the builder made), to add what the prefab needs to it.
        /// </summary>
        public static T Get<T>(object target, string fieldName)
        {
            return (T)Field(target.GetType(), fieldName).GetValue(target);
        }

        /// <summary>
        /// Adds placeholder clips of the given names to the animation.
        /// </summary>
        public static void Clips(Animation animation, params string[] names)
        {
            Clips(animation, ClipLength, names);
        }

        public static void Clips(Animation animation, float length, params string[] names)
        {
            foreach (string name in names)
            {
                AnimationClip clip = new AnimationClip();
                clip.name = name;
                clip.length = length;
                animation.AddClip(clip, name);
            }
        }

        /// <summary>
        /// Adds a clip with animation events (function name, time), as the code waits for them.
        /// </summary>
        public static AnimationClip Clip(Animation animation, string name, float length, params object[] events)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = name;
            clip.length = length;
            for (int i = 0; i + 1 < events.Length; i += 2)
            {
                AnimationEvent e = new AnimationEvent();
                e.functionName = (string)events[i];
                e.time = Convert.ToSingle(events[i + 1]);
                clip.AddEvent(e);
            }
            animation.AddClip(clip, name);
            return clip;
        }

        /// <summary>
        /// Gives a renderer its material, which the code gives textures.
        /// </summary>
        public static T Painted<T>(T renderer) where T : Renderer
        {
            renderer.material = new Material(Shader.Find("Diffuse"));
            return renderer;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.layer = parent.layer;
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            return child;
        }

        public static GameObject Child(GameObject parent, string name, Vector3 position)
        {
            GameObject child = Child(parent, name);
            child.transform.position = position;
            return child;
        }

        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            return (T)Build(Child(parent, name), typeof(T));
        }

        // ---- parts ----

        private static void FillArray(Array array, string name, GameObject owner, int depth)
        {
            Type element = array.GetType().GetElementType();
            for (int i = 0; i < array.Length; i++)
            {
                if (IsEmpty(array.GetValue(i)) || IsSerializableStruct(element))
                {
                    array.SetValue(Make(element, name + i, owner, depth), i);
                }
            }
        }

        // A part for a field's type: a child object for GameObject and components, a filled instance
        // for a serializable class; null for assets and for what the builder cannot tell.
        private static object Make(Type type, string name, GameObject owner, int depth)
        {
            if (type == typeof(GameObject))
            {
                return Child(owner, name);
            }
            if (type == typeof(Transform))
            {
                return Child(owner, name).transform;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type == typeof(MonoBehaviour) || type == typeof(Component) || type == typeof(Behaviour) || depth >= MaxDepth)
                {
                    return null;
                }
                GameObject child = Child(owner, name);
                if (type == typeof(UIWrapContentsList))
                {
                    return WrapList(child);
                }
                Component component = child.AddComponent(type);
                Fill(component, child, depth + 1);
                if (component is Renderer)
                {
                    Painted((Renderer)component);
                }
                Animation animation = component as Animation;
                if (animation != null)
                {
                    // The code picks many clips by their order (IngameUtility.FindAnimNames).
                    for (int i = 0; i < OrderedClips; i++)
                    {
                        Clips(animation, "Clip" + i);
                    }
                }
                return component;
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(type) || depth >= MaxDepth || !(IsSerializableClass(type) || IsSerializableStruct(type)))
            {
                return null;
            }
            object instance = Activator.CreateInstance(type, true);
            Fill(instance, Child(owner, name), depth + 1);
            return instance;
        }

        // A list that reuses slots as it scrolls: the scroll view and the wrap content inside it, as
        // NGUI lays them out, and beside them the slot template. A prefab gives the slot its script.
        private static UIWrapContentsList WrapList(GameObject owner)
        {
            UIWrapContentsList list = owner.AddComponent<UIWrapContentsList>();
            list.uiScrollView = Child<UIScrollView>(owner, "uiScrollView");
            list.uiWrapContent = Child<UIWrapContent>(list.uiScrollView.gameObject, "uiWrapContent");
            list.originSlot = Child(owner, "originSlot");
            return list;
        }

        /// <summary>
        /// Gives a list's slot template its script, filled as a prefab is.
        /// </summary>
        public static T Slot<T>(object owner, string listField) where T : Component
        {
            return (T)Build(Get<UIWrapContentsList>(owner, listField).originSlot, typeof(T));
        }

        private static bool IsEmpty(object value)
        {
            UnityEngine.Object o = value as UnityEngine.Object;
            return value == null || ((object)o != null && o == null);
        }

        private static bool IsSerialized(FieldInfo f)
        {
            // A field hidden from the inspector keeps its default in a prefab or scene.
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)
                || f.GetCustomAttributes(typeof(HideInInspector), true).Length > 0)
            {
                return false;
            }
            return f.IsPublic || f.GetCustomAttributes(typeof(SerializeField), true).Length > 0;
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.IsSerializable && !t.IsGenericType && t != typeof(string)
                && !typeof(IEnumerable).IsAssignableFrom(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // A [Serializable] struct of the game's (not a number, an enum or an engine value type).
        private static bool IsSerializableStruct(Type t)
        {
            return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.IsSerializable && t.Assembly == typeof(UIPopupPanel).Assembly;
        }

        private static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Fields);
                if (f != null)
                {
                    return f;
                }
            }
            throw new MissingFieldException(type.Name, name);
        }
    }
}

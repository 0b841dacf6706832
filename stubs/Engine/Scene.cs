// Stand-in for the game engine (UnityEngine): the player loop's inner workings. The live objects,
// the messages sent to scripts, coroutines and Invoke, and the engine's serializer (the empty
// values it gives serialized fields, the copy that Instantiate makes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace EngineStandIn
{
    internal static class Scene
    {
        internal static readonly List<GameObject> All = new List<GameObject>();

        /// <summary>The live behaviours in hierarchy order, roots in creation order.</summary>
        internal static List<Behaviour> LiveBehaviours()
        {
            var result = new List<Behaviour>();
            foreach (var go in All.ToArray())
                if (go.m_Transform.m_Parent == null)
                    Collect(go, result);
            return result;
        }

        private static void Collect(GameObject go, List<Behaviour> result)
        {
            if (!go.IsLive)
                return;
            foreach (var component in go.m_Components)
                if (component is Behaviour behaviour)
                    result.Add(behaviour);
            foreach (var child in go.m_Transform.m_Children)
                Collect(child.gameObject, result);
        }

        internal static void Awaken(Behaviour behaviour)
        {
            if (behaviour.m_Awoken)
                return;
            behaviour.m_Awoken = true;
            Messages.Send(behaviour, "Awake");
            if (behaviour.enabled && !behaviour.m_Destroyed && behaviour.gameObject.IsLive)
                SetEnableSent(behaviour, true);
        }

        internal static void SetEnableSent(Behaviour behaviour, bool value)
        {
            if (behaviour.m_EnableSent == value)
                return;
            behaviour.m_EnableSent = value;
            Messages.Send(behaviour, value ? "OnEnable" : "OnDisable");
        }

        /// <summary>Sends the messages of an object that became live (Awake, OnEnable) or stopped being live (OnDisable).</summary>
        internal static void LivenessChanged(GameObject go, bool wasLive)
        {
            var isLive = go.IsLive;
            if (isLive && !wasLive)
                Activate(go);
            else if (wasLive && !isLive)
                Deactivate(go);
        }

        private static void Activate(GameObject go)
        {
            foreach (var component in go.m_Components.ToArray())
            {
                if (!(component is Behaviour behaviour) || component.m_Destroyed || !go.IsLive)
                    continue;
                if (!behaviour.m_Awoken)
                    Awaken(behaviour);
                else if (behaviour.enabled)
                    SetEnableSent(behaviour, true);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.IsLive)
                    Activate(child.gameObject);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (var component in go.m_Components.ToArray())
            {
                if (component is Behaviour behaviour)
                    SetEnableSent(behaviour, false);
                if (component is MonoBehaviour mono)
                    Scheduler.StopAll(mono);
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf)
                    Deactivate(child.gameObject);
        }

        internal static void Destroy(UnityEngine.Object obj)
        {
            if (!obj)
                return;
            switch (obj)
            {
                case GameObject go:
                    if (go.IsLive)
                        Deactivate(go);
                    go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
                    go.m_Transform.m_Parent = null;
                    MarkDestroyed(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component component:
                    if (component is Behaviour behaviour)
                        SetEnableSent(behaviour, false);
                    if (component is MonoBehaviour mono)
                        Scheduler.StopAll(mono);
                    if (component is Behaviour awoken && awoken.m_Awoken)
                        Messages.Send(component, "OnDestroy");
                    component.gameObject.m_Components.Remove(component);
                    component.m_Destroyed = true;
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (var component in go.m_Components.ToArray())
            {
                if (component is Behaviour behaviour && behaviour.m_Awoken)
                    Messages.Send(component, "OnDestroy");
                if (component is MonoBehaviour mono)
                    Scheduler.StopAll(mono);
                component.m_Destroyed = true;
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                MarkDestroyed(child.gameObject);
            go.m_Destroyed = true;
            All.Remove(go);
        }
    }

    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls the script's method of that name (any access, no parameter or one), if it has one.</summary>
        internal static void Send(object target, string message, object argument = null)
        {
            var method = Find(target.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the script's own exception to the caller; Unity instead logs an
                // exception thrown in a message and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static MethodInfo Find(Type type, string name)
        {
            lock (Cache)
            {
                if (Cache.TryGetValue((type, name), out var cached))
                    return cached;
                MethodInfo found = null;
                for (var t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                return Cache[(type, name)] = found;
            }
        }
    }

    internal static class Scheduler
    {
        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public object Wait;
            public float ResumeAt;
            public int SteppedFrame;
            public Coroutine Handle;
        }

        private sealed class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float At;
        }

        private static readonly List<Routine> Routines = new List<Routine>();
        private static readonly List<Invocation> Invocations = new List<Invocation>();

        internal static void Clear()
        {
            Routines.Clear();
            Invocations.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var started = new Routine { Owner = owner, Handle = new Coroutine() };
            started.Stack.Push(routine);
            Routines.Add(started);
            Step(started);
            return started.Handle;
        }

        internal static void Stop(Coroutine handle)
        {
            foreach (var routine in Routines.Where(r => r.Handle == handle).ToArray())
                End(routine);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var routine in Routines.Where(r => r.Owner == (object)owner).ToArray())
                End(routine);
        }

        private static void End(Routine routine)
        {
            routine.Handle.m_Done = true;
            Routines.Remove(routine);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
            => Invocations.Add(new Invocation { Owner = owner, Method = method, At = Time.time + delay });

        /// <summary>Resumes every coroutine whose wait is over and runs every Invoke that is due.</summary>
        internal static void Tick()
        {
            foreach (var routine in Routines.ToArray())
            {
                if (!Routines.Contains(routine) || routine.SteppedFrame == Time.frameCount)
                    continue;
                if (!routine.Owner || !routine.Owner.gameObject.IsLive)
                    End(routine);
                else if (Ready(routine))
                    Step(routine);
            }
            foreach (var invocation in Invocations.ToArray())
            {
                if (Time.time < invocation.At)
                    continue;
                Invocations.Remove(invocation);
                // A method name that matches no method is skipped silently here; Unity logs an
                // error saying the method could not be invoked.
                if (invocation.Owner)
                    Messages.Send(invocation.Owner, invocation.Method);
            }
        }

        private static bool Ready(Routine routine)
        {
            switch (routine.Wait)
            {
                case WaitForSeconds _:
                    return Time.time >= routine.ResumeAt;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                case Coroutine other:
                    return other.m_Done;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        private static void Step(Routine routine)
        {
            routine.SteppedFrame = Time.frameCount;
            while (Routines.Contains(routine))
            {
                var top = routine.Stack.Peek();
                if (!top.MoveNext())
                {
                    routine.Stack.Pop();
                    if (routine.Stack.Count == 0)
                    {
                        End(routine);
                        return;
                    }
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator nested && !(yielded is CustomYieldInstruction))
                {
                    routine.Stack.Push(nested);
                    continue;
                }
                routine.Wait = yielded;
                if (yielded is WaitForSeconds wait)
                    routine.ResumeAt = Time.time + wait.m_Seconds;
                return;
            }
        }
    }

    /// <summary>The engine's serializer: which fields it keeps, the empty values it gives them, the copy Instantiate makes.</summary>
    internal static class Serializer
    {
        private const int MaxDepth = 7;

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(UnityEngine.Object) && t != typeof(object); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.Attributes & FieldAttributes.NotSerialized) == 0 && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                        yield return field;
        }

        private static bool IsSerializableClass(Type type)
            => type.IsClass && type != typeof(string) && !typeof(UnityEngine.Object).IsAssignableFrom(type)
               && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);

        private static bool IsList(Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>Gives null serialized strings, arrays, lists and serializable classes empty values.</summary>
        internal static void Fill(object target, int depth)
        {
            foreach (var field in SerializedFields(target.GetType()))
            {
                var type = field.FieldType;
                var value = field.GetValue(target);
                if (value == null)
                {
                    if (type == typeof(string))
                        value = string.Empty;
                    else if (type.IsArray)
                        value = Array.CreateInstance(type.GetElementType(), 0);
                    else if (IsList(type))
                        value = Activator.CreateInstance(type);
                    else if (IsSerializableClass(type) && depth < MaxDepth && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        value = Activator.CreateInstance(type, true);
                    field.SetValue(target, value);
                }
                if (value != null && IsSerializableClass(type) && depth < MaxDepth)
                    Fill(value, depth + 1);
            }
        }

        internal static void Copy(object source, object target, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            foreach (var field in SerializedFields(source.GetType()))
                field.SetValue(target, CopyValue(field.GetValue(source), map));
        }

        private static object CopyValue(object value, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case UnityEngine.Object reference:
                    return map.TryGetValue(reference, out var mapped) ? mapped : reference;
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when IsList(value.GetType()):
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        listCopy.Add(CopyValue(item, map));
                    return listCopy;
                default:
                    if (!IsSerializableClass(value.GetType()))
                        return value;
                    var copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                    Copy(value, copy, map);
                    return copy;
            }
        }
    }

    internal static class Cloner
    {
        internal static UnityEngine.Object Instantiate(UnityEngine.Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<UnityEngine.Object, UnityEngine.Object>();
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (UnityEngine.Object)Activator.CreateInstance(original.GetType(), true);
                copy.name = original.name + "(Clone)";
                Serializer.Copy(original, copy, map);
                return copy;
            }
            var source = original is Component component ? component.gameObject : (GameObject)original;
            var root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from)
                    Serializer.Copy(from, pair.Value, map);
            if (parent != null)
                root.transform.SetParent(parent, false);
            if (position.HasValue)
                root.transform.position = position.Value;
            if (rotation.HasValue)
                root.transform.rotation = rotation.Value;
            var wasLive = root.IsLive;
            root.m_OutsideScene = false;
            Scene.LivenessChanged(root, wasLive);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            var go = new GameObject(source.name, parent == null) { tag = source.tag };
            go.m_ActiveSelf = source.m_ActiveSelf;
            if (source.transform is RectTransform)
                go.AddComponent<RectTransform>();
            if (parent != null)
                go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var component in source.m_Components)
            {
                if (component is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.m_Children)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }
    }
}

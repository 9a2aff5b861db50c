// The host's part of the Unity stand-in, for the example and the tests: the scene registry, layer
// names, prefabs, one frame of the player loop, the mouse, quitting and a reset. It runs the
// messages (Awake, OnEnable, Start, Update, LateUpdate), coroutines and destroys as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace StandIn
{
    public static class Host
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(UnityEngine.Object target, float due)> destroys = new List<(UnityEngine.Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frameCount;
        private static bool wasPressed;

        internal static string pendingScene;
        internal static string activeScene = string.Empty;

        internal static bool Building { get; private set; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void SetLayer(string name, int layer) => LayerMask.hostLayers[name] = layer;

        /// <summary>An object kept out of the scene, which gets no messages, until Instantiate copies it.</summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name) { prefab = true };
        }

        /// <summary>The live objects of the scene and those kept across loads, in creation order.</summary>
        public static GameObject[] SceneObjects() => objects.Where(o => o.InScene).ToArray();

        /// <summary>Sets whether an ad is ready and how it ends; Reset restores ready and Finished.</summary>
        public static void SetAd(bool ready, ShowResult result)
        {
            Advertisement.ready = ready;
            Advertisement.result = result;
        }

        public static void SetMouse(Vector3 position, bool pressed)
        {
            Input.mousePosition = position;
            Input.pressed = pressed;
        }

        /// <summary>Loads a scene now: every object not kept is destroyed, then the scene is built.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                UnityEngine.Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep)
                {
                    DestroyNow(go);
                }
            }
            activeScene = name;
            Building = true;
            try
            {
                build();
            }
            finally
            {
                Building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.InScene && go.activeInHierarchy)
                {
                    AwakeComponents(go);
                }
            }
        }

        /// <summary>
        /// One frame: Start where due, Update, coroutines, LateUpdate, due destroys, then a pending
        /// scene load. Returns whether a scene was loaded at its end.
        /// </summary>
        public static bool Frame(float seconds)
        {
            frameCount++;
            Input.down = Input.pressed && !wasPressed;
            Input.up = !Input.pressed && wasPressed;
            wasPressed = Input.pressed;
            // deltaTime is not capped here, unlike Unity, which limits it to
            // Time.maximumDeltaTime, so one long frame moves every timer on by the whole scaled
            // amount.
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.awoken && !behaviour.started && IsRunning(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Broadcast("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!IsRunning(coroutine.owner) || coroutine.done)
                {
                    coroutines.Remove(coroutine);
                }
                else if (coroutine.steppedFrame != frameCount && Time.time >= coroutine.resumeAt)
                {
                    Step(coroutine);
                }
            }
            Broadcast("LateUpdate");
            foreach (AudioSource source in Live<AudioSource>())
            {
                source.Advance(seconds);
            }
            foreach (var entry in destroys.ToArray())
            {
                if (entry.due <= Time.time)
                {
                    destroys.Remove(entry);
                    DestroyNow(entry.target);
                }
            }
            Input.down = false;
            Input.up = false;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
                return true;
            }
            return false;
        }

        /// <summary>Saves PlayerPrefs, as Unity's player does when it quits.</summary>
        public static void Quit() => PlayerPrefs.Save();

        /// <summary>Everything back to a new start: no objects, scenes or layers, an empty PlayerPrefs store.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            coroutines.Clear();
            destroys.Clear();
            scenes.Clear();
            LayerMask.hostLayers.Clear();
            pendingScene = null;
            activeScene = string.Empty;
            frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.pressed = Input.down = Input.up = wasPressed = false;
            PlayerPrefs.Clear();
            Social.boards.Clear();
            GooglePlayGames.PlayGamesPlatform.steps.Clear();
            SetAd(true, ShowResult.Finished);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static IEnumerable<T> Live<T>()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.InScene && go.activeInHierarchy)
                {
                    foreach (Component component in go.components.ToArray())
                    {
                        if (!component.destroyed && component is T match)
                        {
                            yield return match;
                        }
                    }
                }
            }
        }

        private static List<MonoBehaviour> Behaviours() => Live<MonoBehaviour>().ToList();

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.gameObject.InScene && behaviour.gameObject.activeInHierarchy;
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && IsRunning(behaviour))
                {
                    Send(behaviour, message);
                }
            }
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
            if (IsRunning(behaviour))
            {
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>Awake (once) and OnEnable for the components of an object and its active children.</summary>
        internal static void AwakeHierarchy(GameObject go)
        {
            if (Building || !go.InScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                {
                    if (!behaviour.awoken)
                    {
                        Awaken(behaviour);
                    }
                    else if (IsRunning(behaviour))
                    {
                        Send(behaviour, "OnEnable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                AwakeHierarchy(child.gameObject);
            }
        }

        private static void AwakeComponents(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken && IsRunning(behaviour))
                {
                    Awaken(behaviour);
                }
            }
        }

        // A message is found however it is declared: the most derived declaration wins.
        private static MethodInfo FindMessage(Type type, string name)
        {
            if (!messages.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                messages[(type, name)] = method;
            }
            return method;
        }

        private static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), message);
            if (method != null)
            {
                // A message method that returns an IEnumerator is only called here, so its
                // iterator body never runs, unlike Unity, which runs an IEnumerator Start as a
                // coroutine.
                Guard(() => method.Invoke(behaviour, null));
            }
        }

        /// <summary>An exception is printed and the frame goes on, as in Unity.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                UnityEngine.Debug.LogError(e);
            }
        }

        internal static void StartCoroutine(Coroutine coroutine)
        {
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        private static void Step(Coroutine coroutine)
        {
            coroutine.steppedFrame = frameCount;
            Guard(() =>
            {
                coroutine.done = true;
                if (coroutine.routine.MoveNext())
                {
                    coroutine.done = false;
                    // Any yield but WaitForSeconds resumes on the next frame here, unlike Unity,
                    // which waits for a yielded Coroutine or IEnumerator to finish and for
                    // WaitUntil or WaitForSecondsRealtime to be met.
                    coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : float.MinValue;
                }
            });
        }

        internal static void ScheduleDestroy(UnityEngine.Object target, float delay)
        {
            if (!(target is null))
            {
                destroys.Add((target, Time.time + delay));
            }
        }

        /// <summary>
        /// Nothing is sent to the scripts being destroyed here, neither OnDisable nor OnDestroy,
        /// unlike Unity, which calls both on the active scripts it destroys.
        /// </summary>
        internal static void DestroyNow(UnityEngine.Object target)
        {
            if (target is null || target.destroyed)
            {
                return;
            }
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.Detach();
                foreach (Component component in go.components)
                {
                    component.destroyed = true;
                }
                objects.Remove(go);
            }
            else if (target is Component component && !(target is Transform))
            {
                component.gameObject.components.Remove(component);
            }
            target.destroyed = true;
        }

        /// <summary>
        /// Copies a hierarchy: each component's fields, arrays, lists and events are copied, and
        /// references into the original point at the copy. Other objects keep the copy's own value.
        /// </summary>
        internal static GameObject Clone(GameObject original, out Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            map = new Dictionary<UnityEngine.Object, UnityEngine.Object>(ReferenceEqualityComparer.Instance);
            List<(Component from, Component to)> pairs = new List<(Component, Component)>();
            bool wasBuilding = Building;
            Building = true;
            GameObject copy;
            try
            {
                copy = CloneObject(original, null, map, pairs);
                copy.name = original.name + "(Clone)";
            }
            finally
            {
                Building = wasBuilding;
            }
            foreach (var (from, to) in pairs)
            {
                for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    // Every declared field is copied here, private and non-serialized ones
                    // included, unlike Unity's Instantiate, which copies only serialized fields
                    // and leaves the rest at the values the new script starts with.
                    foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), field.GetValue(to), map));
                    }
                }
            }
            return copy;
        }

        private static GameObject CloneObject(GameObject original, Transform parent, Dictionary<UnityEngine.Object, UnityEngine.Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(original.name) { layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.right = original.transform.right;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform) && !component.destroyed)
                {
                    Component added = copy.AddComponent(component.GetType());
                    map[component] = added;
                    pairs.Add((component, added));
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CloneObject(child.gameObject, copy.transform, map, pairs);
            }
            return copy;
        }

        private static object CopyValue(object value, object own, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case UnityEngine.Object reference:
                    return map.TryGetValue(reference, out UnityEngine.Object mapped) ? mapped : reference;
                case string _:
                    return value;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(CopyValue(array.GetValue(i), null, map), i);
                    }
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(CopyValue(item, null, map));
                    }
                    return newList;
                case UnityEventBase unityEvent:
                    UnityEventBase newEvent = (UnityEventBase)Activator.CreateInstance(value.GetType());
                    newEvent.calls = unityEvent.calls.Select(call => (Delegate)CopyValue(call, null, map)).ToList();
                    return newEvent;
                case Delegate call:
                    return call.Target is UnityEngine.Object target && map.TryGetValue(target, out UnityEngine.Object to)
                        ? Delegate.CreateDelegate(call.GetType(), to, call.Method)
                        : call;
                default:
                    // Any other reference, such as an instance of a plain serializable class, is
                    // not copied: the copy keeps the object its own initializer made, while Unity
                    // gives the copy a new instance holding the original's serialized values.
                    return value.GetType().IsValueType ? value : own;
            }
        }
    }
}

// A stand-in for the Unity engine: the frame loop that the Player and the tests drive.
// Step runs one frame: Time advances, pending scene loads, Start, FixedUpdate, Update,
// coroutines, Invoke timers, LateUpdate, end-of-frame coroutines, then pending destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Timer { public MonoBehaviour owner; public string method; public float at, repeat; }

        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<KeyValuePair<Object, float>> delayedDestroy = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Action> nextFrame = new List<Action>();

        public static bool QuitRequested { get { return Application.quitRequested; } }

        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            // Unity caps Time.deltaTime at Time.maximumDeltaTime, but here the step is taken
            // whole. A step of 1 second at time scale 1 gives deltaTime 1, and only the
            // FixedUpdate catch-up below is bounded.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Unity's realtimeSinceStartup reads the wall clock, while here it only sums the
            // unscaled steps passed to Step.
            Time.realtimeSinceStartup += deltaTime;

            Action[] actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in actions) Guard(a);

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                Call(mb, "Start");
            }

            Time.fixedTime = Math.Max(Time.fixedTime, Time.time - 0.34f);
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.inFixedUpdate = true;
                try { Broadcast("FixedUpdate"); } finally { Time.inFixedUpdate = false; }
            }
            Broadcast("Update");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.yieldFrame < Time.frameCount && Ready(co)) Advance(co);

            foreach (Timer t in timers.ToArray())
            {
                if (t.owner.destroyed) { timers.Remove(t); continue; }
                if (Time.time < t.at || !timers.Contains(t)) continue;
                if (t.repeat > 0) t.at += t.repeat; else timers.Remove(t);
                MethodInfo m = FindMethod(t.owner.GetType(), t.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                else Guard(() => m.Invoke(t.owner, null));
            }

            Broadcast("LateUpdate");

            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.wait is WaitForEndOfFrame) Advance(co);
            coroutines.RemoveAll(c => c.done);

            foreach (var d in delayedDestroy.ToArray())
                if (Time.time >= d.Value) { delayedDestroy.Remove(d); Object.Destroy(d.Key); }
            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
                // The destroyed leave the lists once a pass, not one by one (which takes the square of their count).
                behaviours.RemoveAll(mb => mb.destroyed);
                gameObjects.RemoveAll(go => go.destroyed);
            }
        }

        public static void Reset()
        {
            // The destroyed are taken off the lists once a pass, not one by one (which takes the square of their count).
            for (int pass = 0; pass < 5 && gameObjects.Count > 0; pass++)
            {
                foreach (GameObject go in gameObjects.ToArray())
                    if (go.transform.parentValue == null) DestroyNow(go);
                gameObjects.RemoveAll(go => go.destroyed);
            }
            foreach (GameObject go in gameObjects.ToArray())
            {
                foreach (Component c in go.components) c.OnDestroyObject();
                go.OnDestroyObject();
            }
            gameObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            nextFrame.Clear();
            SceneManager.ResetScenes();
            // Time goes on, as in the one process the game's static state lives in.
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Application.quitRequested = false;
            Purchasing.StandardPurchasingModule.TestPurchaseSucceeds = false;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && FindMethod(mb.GetType(), message, 0) != null && mb.isActiveAndEnabled) Call(mb, message);
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            return methods[key] = found;
        }

        internal static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, null);
                if (result is IEnumerator routine && !mb.destroyed) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static bool CallMessage(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m == null) return false;
            Guard(() => m.Invoke(mb, null));
            return true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.resumeAt;
                case WaitForEndOfFrame _: return false;
                case IEnumerator custom: return !custom.MoveNext();
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        internal static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    co.Stop();
                    foreach (Coroutine waiting in coroutines.ToArray())
                        if (!waiting.done && waiting.wait == co) Advance(waiting);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.Stop(); return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        internal static void DestroyLater(Object obj, float at) { delayedDestroy.Add(new KeyValuePair<Object, float>(obj, at)); }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.parentValue?.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) DestroyBehaviour(mb);
                c.gameObject?.components.Remove(c);
                c.OnDestroyObject();
            }
            else obj.OnDestroyObject();
        }

        static void DestroyTree(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) DestroyBehaviour(mb);
                c.OnDestroyObject();
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.OnDestroyObject();
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            mb.Deactivate();
            if (mb.awoken) Call(mb, "OnDestroy");
            mb.destroyed = true;
        }
    }
}

// Stand-in for Unity's player loop: messages found by name, coroutines, Invoke, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal bool done;

        // Runs until the next yield that waits; a nested IEnumerator runs at once inside it.
        internal void Advance()
        {
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                if (current is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
                waitingFor = current;
                return;
            }
            done = true;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waitingFor is WaitForSeconds) return Time.time >= resumeAt;
            if (waitingFor is Coroutine other) return other.done;
            if (waitingFor is AsyncOperation op) return op.isDone;
            return true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    internal static class Loop
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Component owner, Action call, float at)> invokes = new List<(Component, Action, float)>();
        static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject go) { if (!go.isPrefab) Objects.Add(go); }

        /// <summary>
        /// Every object and component is only marked destroyed, and no OnDisable or OnDestroy is
        /// sent, unlike Unity, which sends both when it tears a scene down.
        /// </summary>
        internal static void Clear()
        {
            foreach (GameObject go in Objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            Objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); started.Clear();
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        // Calls the message on the component as Unity does; an exception is logged, not thrown on.
        internal static object Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null || !c) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.selfActive)
                    foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
        }

        internal static void Awaken(Component c)
        {
            if (c.awakened) return;
            c.awakened = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go).ToArray())
                foreach (Component c in g.components.ToArray())
                    if (!c.awakened) Awaken(c);
                    else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go).ToArray())
                foreach (Component c in g.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && c.awakened) Send(c, "OnDisable");
                    coroutines.RemoveAll(r => r.owner == c);
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Advance();
            if (co.done) coroutines.Remove(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && match(c)).ToArray()) { co.done = true; coroutines.Remove(co); }
        }

        internal static void Invoke(Component owner, Action call, float time) { invokes.Add((owner, call, Time.time + time)); }

        internal static void Destroy(Object target, float delay)
        {
            if (target) destroys.Add((target, Time.time + delay));
        }

        // The children go with their object; the deactivation of the top one already disabled them.
        internal static void DestroyNow(Object target, bool deactivated = false)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                if (!deactivated && go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject, true);
                foreach (Component c in go.components.ToArray()) { if (c.awakened) Send(c, "OnDestroy"); c.destroyed = true; }
                go.transform.parent?.children.Remove(go.transform);
                Objects.Remove(go);
            }
            else if (target is Component c)
            {
                if (c is Behaviour b && b.enabled && c.awakened && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                coroutines.RemoveAll(r => r.owner == c);
                if (c.awakened) Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }

        static IEnumerable<Behaviour> Live()
        {
            foreach (GameObject go in Objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is Behaviour b && b.enabled && c.awakened && c) yield return b;
        }

        /// <summary>
        /// A frame here sends only Start, Update and OnGUI; Unity also runs FixedUpdate, LateUpdate
        /// and its physics step each frame, and none of these happen in this stub.
        /// </summary>
        internal static void Frame(float dt)
        {
            Time.Advance(dt);
            foreach (Behaviour b in Live())
                if (started.Add(b) && Send(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine, "Start");
            foreach (var due in invokes.Where(i => i.at <= Time.time).ToArray())
            {
                invokes.Remove(due);
                if (due.owner) due.call();
            }
            foreach (Behaviour b in Live()) if (started.Contains(b)) Send(b, "Update");
            Resume(false);
            GUI.Drawn.Clear();
            // OnGUI goes out once per frame with no event to handle, unlike Unity, which calls it
            // at least twice, once to lay out and once to repaint, and again for each input event.
            foreach (Behaviour b in Live()) Send(b, "OnGUI");
            Resume(true);
            foreach (var due in destroys.Where(d => d.at <= Time.time).ToArray()) { destroys.Remove(due); DestroyNow(due.target); }
            SceneManagement.SceneManager.LoadPending();
            Input.EndFrame();
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !co.owner || !co.Ready(endOfFrame)) continue;
                co.Advance();
                if (co.done) coroutines.Remove(co);
            }
        }
    }
}

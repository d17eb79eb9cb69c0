// Unity stand-in: the engine core -- lifecycle by reflection, the frame, coroutines, destruction, Instantiate cloning, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static double time;
        internal static int frame;
        internal static bool building, inFrame, quit;
        internal static string pendingScene;

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

        // ---- lifecycle

        internal static MethodInfo FindMethod(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, All, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        static void Call(Component c, string name)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m)) methods[key] = m = FindMethod(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.comps.Add(c);
        }

        internal static void Activate(Component c)
        {
            if (!c.awoken && !c.destroyed) { c.awoken = true; Call(c, "Awake"); }
            Enable(c);
        }

        internal static void Enable(Component c)
        {
            if (c is Behaviour b && b.enabled && !b.enabledState && !b.destroyed && b.go.Live)
            {
                b.enabledState = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enabledState) return;
            b.enabledState = false;
            Call(b, "OnDisable");
        }

        static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform ch in list[i].transform.children) list.Add(ch.go);
            return list;
        }

        // Called after activeSelf, the parent or the prefab mark changed.
        internal static void LiveChanged(GameObject go, bool was)
        {
            bool now = go.Live;
            if (building || was == now) return;
            foreach (GameObject g in Subtree(go))
                foreach (Component c in g.comps.ToArray())
                {
                    if (now && g.Live) Activate(c);
                    else if (!now) Off(c);
                }
        }

        static void Off(Component c)
        {
            if (c is Behaviour b) Disable(b);
            if (c is MonoBehaviour m) StopCoroutines(m);
        }

        static void AwakenAll()
        {
            List<GameObject> all = objects.FindAll(g => g.Live);
            foreach (GameObject g in all)
                foreach (Component c in g.comps.ToArray())
                    if (!c.awoken && !c.destroyed && g.Live) { c.awoken = true; Call(c, "Awake"); }
            foreach (GameObject g in all)
                foreach (Component c in g.comps.ToArray()) Enable(c);
        }

        internal static List<Object> FindAll(Type type)
        {
            var list = new List<Object>();
            foreach (GameObject g in objects)
            {
                if (!g.Live) continue;
                if (type.IsInstanceOfType(g)) list.Add(g);
                foreach (Component c in g.comps) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list;
        }

        // ---- destruction

        internal static void Destroy(Object obj, bool now)
        {
            if (obj is null || obj.destroyed) return;
            if (now) DestroyNow(obj);
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> all = Subtree(go);
                foreach (GameObject g in all) foreach (Component c in g.comps.ToArray()) Off(c);
                foreach (GameObject g in all)
                    foreach (Component c in g.comps.ToArray())
                    {
                        if (c.awoken) Call(c, "OnDestroy");
                        c.destroyed = true;
                    }
                foreach (GameObject g in all) g.destroyed = true;
                Transform p = go.transform.parentT;
                if (!(p is null)) p.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c)
            {
                // A Transform is left in place without any message, unlike Unity, which refuses to
                // destroy it and logs an error.
                if (c is Transform) return;
                Off(c);
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void UnloadAll()
        {
            destroyQueue.Clear();
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parentT is null) DestroyNow(g);
            objects.Clear();
            coroutines.Clear();
            GUI.buttons.Clear();
            GUI.labels.Clear();
            PlayerLoopHooks.UnloadScene();
        }

        internal static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' is not registered");
                return;
            }
            UnloadAll();
            building = true;
            try { build(); }
            finally { building = false; }
            AwakenAll();
        }

        internal static void Reset()
        {
            UnloadAll();
            time = 0;
            frame = 0;
            quit = false;
            pendingScene = null;
            GUI.pressed = null;
            Application.targetFrameRate = -1;
            Camera.onPreRender = Camera.onPostRender = null;
        }

        // ---- the frame

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects)
                if (g.Live) foreach (Component c in g.comps) if (c is MonoBehaviour m) list.Add(m);
            return list;
        }

        static bool Running(MonoBehaviour m) { return m.started && m.enabled && !m.destroyed && m.go.Live; }

        static void Hook(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>
        /// Each frame sends only Start, Update and OnGUI by name, and OnGUI just once. Unity also
        /// sends FixedUpdate, LateUpdate and rendering messages, and calls OnGUI once per GUI
        /// event. The clock here advances by the fixed Time.deltaTime step, not by measured time.
        /// </summary>
        internal static void Frame()
        {
            if (inFrame) throw new InvalidOperationException("a frame is already running");
            inFrame = true;
            try
            {
                frame++;
                time += Time.deltaTime;
                List<MonoBehaviour> live = Behaviours();
                foreach (MonoBehaviour m in live)
                    if (!m.started && m.awoken && m.enabled && !m.destroyed && m.go.Live) { m.started = true; Call(m, "Start"); }
                foreach (MonoBehaviour m in live) if (Running(m)) Call(m, "Update");
                Hook(PlayerLoopHooks.RunTimers);
                RunCoroutines();
                Hook(PlayerLoopHooks.RunTweens);
                GUI.buttons.Clear();
                GUI.labels.Clear();
                GUI.pressUsed = false;
                foreach (MonoBehaviour m in Behaviours()) if (Running(m)) Call(m, "OnGUI");
                GUI.pressed = null;
                while (destroyQueue.Count > 0)
                {
                    Object[] batch = destroyQueue.ToArray();
                    destroyQueue.Clear();
                    foreach (Object o in batch) DestroyNow(o);
                }
                if (pendingScene != null)
                {
                    string s = pendingScene;
                    pendingScene = null;
                    LoadNow(s);
                }
            }
            finally { inFrame = false; }
        }

        // ---- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            if (!owner.go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Drive(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour m)
        {
            foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, m)) c.done = true;
        }

        // Runs until the next yield; a nested IEnumerator runs at once, to its end, before its caller goes on.
        static void Drive(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) co.resumeAt = time + w.seconds;
                else if (y is Coroutine c && !c.done) co.waitFor = c;
                co.lastFrame = frame;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.lastFrame >= frame || time + 1e-6 < co.resumeAt) continue;
                if (co.waitFor != null && !co.waitFor.done) continue;
                co.waitFor = null;
                co.resumeAt = 0;
                Drive(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- serialized fields: defaults on AddComponent, copies on Instantiate

        static List<FieldInfo> SerializedFields(Type type)
        {
            if (fields.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && IsSerializable(f.FieldType)) list.Add(f);
            return fields[type] = list;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

        static bool IsSerializable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (IsList(t)) return IsSerializable(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }

        static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object New(Type t)
        {
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void SerializedDefaults(object obj, int depth)
        {
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(obj, New(t));
                else if (IsSerializableClass(t))
                {
                    object v = New(t);
                    if (depth < 7) SerializedDefaults(v, depth + 1);
                    f.SetValue(obj, v);
                }
            }
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach ((Component from, Component to) in pairs) CopyFields(from, to, map, 0);
            if (!(parent is null))
            {
                root.transform.parentT = parent;
                parent.children.Add(root.transform);
            }
            LiveChanged(root, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name) { activeField = src.activeField };
            map[src] = dst;
            foreach (Component c in src.comps)
            {
                Component n = c is Transform ? dst.transform : (Component)New(c.GetType());
                if (!(c is Transform)) Attach(dst, n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform ch in src.transform.children)
            {
                Transform t = CloneTree(ch.go, map, pairs).transform;
                t.parentT = dst.transform;
                dst.transform.children.Add(t);
            }
            return dst;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is UnityEventBase e)
            {
                var n = (UnityEventBase)New(t);
                CopyFields(e, n, map, depth + 1);
                n.calls = e.calls.ConvertAll(d => Delegate.Combine(Array.ConvertAll(d.GetInvocationList(), x => Rebind(x, map))));
                return n;
            }
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return n;
            }
            if (IsList(t))
            {
                var n = (IList)New(t);
                foreach (object x in (IList)v) n.Add(CloneValue(x, map, depth));
                return n;
            }
            if (depth < 7 && IsSerializableClass(t))
            {
                object n = New(t);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }

        // A listener that is a method of an object inside the original calls the clone's method instead.
        static Delegate Rebind(Delegate d, Dictionary<Object, Object> map)
        {
            return d.Target is Object o && map.TryGetValue(o, out Object m) ? Delegate.CreateDelegate(d.GetType(), m, d.Method) : d;
        }
    }
}

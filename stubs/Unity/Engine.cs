// Stand-in for the Unity player loop (engine stand-in, see README): the host API that runs frames.
// One Frame(): time advances by a fixed step; native answers and scene loads posted last frame run;
// WWW requests sent last frame are awaited; Start, Update, Invoke, coroutines, LateUpdate,
// end-of-frame coroutines; then the objects Destroy marked are destroyed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Frame advances time by this step however long the frame really takes; Unity
        /// measures the real time between frames.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        // Set by Application.Quit; the next frame sends OnApplicationQuit and saves PlayerPrefs, and Run stops after it.
        public static bool Quit;

        // Builds the objects of a scene that Application.LoadLevelAsync loads; false if there is no such scene.
        public static Func<string, bool> SceneLoader;

        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        // Exceptions thrown by scripts; they are logged and the frame goes on, as in Unity.
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static int s_Building;
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static bool s_EndOfFrame;
        static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static List<Action> s_Posted = new List<Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static bool s_QuitSent;

        class InvokeCall
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        public static void Frame()
        {
            Time.Advance();
            WWW.WaitForPending();
            List<Action> posted = s_Posted;
            s_Posted = new List<Action>();
            foreach (Action action in posted)
            {
                Guard(action);
            }

            List<Component> live = LiveComponents();
            foreach (Component c in live)
            {
                if (Runs(c) && !c.m_Started)
                {
                    c.m_Started = true;
                    object routine = Call(c, "Start", null, false);
                    if (routine is IEnumerator && c is MonoBehaviour)
                    {
                        ((MonoBehaviour)c).StartCoroutine((IEnumerator)routine);
                    }
                }
            }
            // Only Start, Update and LateUpdate run each frame. FixedUpdate, which Unity calls on
            // its own fixed time step, is never called here.
            foreach (Component c in live)
            {
                if (Runs(c) && c.m_Started)
                {
                    Call(c, "Update", null, false);
                }
            }
            RunInvokes();
            RunCoroutines(false);
            foreach (Component c in live)
            {
                if (Runs(c) && c.m_Started)
                {
                    Call(c, "LateUpdate", null, false);
                }
            }
            s_EndOfFrame = true;
            RunCoroutines(true);
            s_EndOfFrame = false;
            RunDestroys();
            Input.NextFrame();

            // Unlike Unity, quitting neither disables nor destroys the objects. Only
            // OnApplicationQuit is sent and PlayerPrefs are saved, so OnDisable and OnDestroy
            // never run at quit.
            if (Quit && !s_QuitSent)
            {
                s_QuitSent = true;
                SendToAll("OnApplicationQuit", null, false);
                PlayerPrefs.Save();
            }
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !s_QuitSent; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            Run((int)Math.Ceiling(seconds / FrameTime - 0.001));
        }

        // The app goes to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            // Only OnApplicationPause is sent here; on a device Unity also sends
            // OnApplicationFocus when the app goes to the background or comes back.
            SendToAll("OnApplicationPause", paused, true);
        }

        // Destroys every object and clears the loop, timers, Time and the loaded templates; PlayerPrefs are read again from disk.
        public static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray())
            {
                DestroyNow(go);
            }
            s_Roots.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Posted.Clear();
            Time.Reset();
            Random.Reset();
            Resources.Clear();
            PlayerPrefs.Load();
            AndroidJavaObject.ResetDevice();
            Quit = false;
            s_QuitSent = false;
            Exceptions.Clear();
        }

        // Lists of engine objects are searched by reference: destroyed objects all equal null.
        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            return list.FindIndex(x => ReferenceEquals(x, item));
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = IndexOfRef(list, item);
            if (i >= 0)
            {
                list.RemoveAt(i);
            }
        }

        // Places the template at a resource path in the scene, named as the template (as an object saved in a scene is).
        public static GameObject Spawn(string path, Transform parent = null)
        {
            return (GameObject)Cloner.Clone(Resources.Load<GameObject>(path), parent, false, null, null, string.Empty);
        }

        // Runs at the start of the next frame.
        internal static void Post(Action action)
        {
            s_Posted.Add(action);
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Exceptions.Add(e);
            Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }

        // Active scene objects, depth first in hierarchy order.
        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in s_Roots)
            {
                AddActive(root, found);
            }
            return found;
        }

        static void AddActive(GameObject go, List<GameObject> found)
        {
            if (!go.m_ActiveSelf)
            {
                return;
            }
            found.Add(go);
            foreach (Transform child in go.m_Transform.m_Children)
            {
                AddActive(child.m_GameObject, found);
            }
        }

        static List<Component> LiveComponents()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    if (!(c is Transform))
                    {
                        live.Add(c);
                    }
                }
            }
            return live;
        }

        static bool Runs(Component c)
        {
            return !c.m_Destroyed && c.m_OnEnabled && c.m_GameObject.IsLive && c.m_GameObject.activeInHierarchy;
        }

        static bool IsEnabled(Component c)
        {
            return !(c is Behaviour) || ((Behaviour)c).m_Enabled;
        }

        // Awake and OnEnable of a component on an active scene object.
        internal static void Awaken(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake", null, false);
            }
            if (!c.m_Destroyed && !c.m_OnEnabled && IsEnabled(c) && c.m_GameObject.activeInHierarchy)
            {
                c.m_OnEnabled = true;
                Call(c, "OnEnable", null, false);
            }
        }

        // The object has become active in the scene: Awake/OnEnable down its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy || go.m_Destroyed)
                {
                    return;
                }
                if (!c.m_Destroyed)
                {
                    Awaken(c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    Activate(child.m_GameObject);
                }
            }
        }

        // The object is no longer active: OnDisable down its children; their coroutines stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour)
                {
                    ((MonoBehaviour)c).StopAllCoroutines();
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    Deactivate(child.m_GameObject);
                }
            }
        }

        static void Disable(Component c)
        {
            if (c.m_OnEnabled)
            {
                c.m_OnEnabled = false;
                Call(c, "OnDisable", null, false);
            }
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            b.m_Enabled = value;
            GameObject go = b.m_GameObject;
            if (ReferenceEquals(go, null) || !go.IsLive || !go.activeInHierarchy || b.m_Destroyed)
            {
                return;
            }
            if (value)
            {
                Awaken(b);
            }
            else
            {
                Disable(b);
            }
        }

        // A copy or a built object enters the scene.
        internal static void MakeLive(GameObject root)
        {
            SetTemplate(root, false);
            if (ReferenceEquals(root.m_Transform.m_Parent, null))
            {
                s_Roots.Add(root);
            }
            if (root.activeInHierarchy)
            {
                Activate(root);
            }
        }

        static void SetTemplate(GameObject go, bool template)
        {
            go.m_IsTemplate = template;
            foreach (Transform child in go.m_Transform.m_Children)
            {
                SetTemplate(child.m_GameObject, template);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                for (int i = s_Destroys.Count - 1; i >= 0; i--)
                {
                    if (s_Destroys[i].Value <= Time.time)
                    {
                        due.Insert(0, s_Destroys[i].Key);
                        s_Destroys.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                foreach (Object obj in due)
                {
                    Guard(() => DestroyNow(obj));
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                bool live = go.IsLive;
                if (live && go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                DestroyTree(go, live);
                Transform parent = go.m_Transform.m_Parent;
                if (ReferenceEquals(parent, null))
                {
                    RemoveRef(s_Roots, go);
                }
                else
                {
                    RemoveRef(parent.m_Children, go.m_Transform);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                bool live = c.m_GameObject.IsLive;
                Disable(c);
                DestroyComponent(c, live);
                RemoveRef(c.m_GameObject.m_Components, c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyTree(GameObject go, bool live)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                DestroyComponent(c, live);
            }
            go.m_Destroyed = true;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                DestroyTree(child.m_GameObject, live);
            }
        }

        static void DestroyComponent(Component c, bool live)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (live && c.m_Awoken)
            {
                Call(c, "OnDestroy", null, false);
            }
            c.m_Destroyed = true;
            if (c is MonoBehaviour)
            {
                ((MonoBehaviour)c).StopAllCoroutines();
                CancelInvoke((MonoBehaviour)c, null);
            }
        }

        // Application.LoadLevelAsync: next frame the scene's objects go (but DontDestroyOnLoad ones) and SceneLoader builds the new ones.
        internal static void LoadLevel(string levelName, AsyncOperation operation)
        {
            Post(() =>
            {
                foreach (GameObject go in s_Roots.ToArray())
                {
                    if (!go.m_DontDestroy)
                    {
                        DestroyNow(go);
                    }
                }
                // By this point the old scene's objects are already destroyed, and the operation
                // still completes when the scene is missing. Unity rejects an unknown scene at the
                // call, logs an error there and leaves the current scene loaded.
                if (SceneLoader == null || !SceneLoader(levelName))
                {
                    Debug.LogError("Scene '" + levelName + "' couldn't be loaded.");
                }
                operation.Done();
            });
        }

        static void SendToAll(string message, object arg, bool hasArg)
        {
            foreach (GameObject go in ActiveObjects())
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed)
                    {
                        Call(c, message, arg, hasArg);
                    }
                }
            }
        }

        // SendMessage: every component of the object with a method of that name gets the call.
        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            if (!go.IsLive || !go.activeInHierarchy)
            {
                return false;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed && FindMethod(c.GetType(), methodName, value != null) != null)
                {
                    received = true;
                    Call(c, methodName, value, value != null);
                }
            }
            return received;
        }

        // A message method on the component's class or its bases, public or not, with no parameter or one.
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            (Type, string, bool) key = (type, name, hasArg);
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; !Cloner.IsEngineBase(t) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && !m.IsGenericMethodDefinition && count <= 1)
                    {
                        if (found == null || count == (hasArg ? 1 : 0))
                        {
                            found = m;
                        }
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        internal static object Call(Component c, string name, object arg, bool hasArg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, hasArg);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (Exception e)
            {
                Report(e);
                return null;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time, float rate)
        {
            s_Invokes.Add(new InvokeCall { owner = owner, method = methodName, due = Time.s_Time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (methodName == null || i.method == methodName));
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(call) || call.due > Time.s_Time + 1e-6)
                {
                    continue;
                }
                if (call.rate > 0f)
                {
                    call.due += call.rate;
                }
                else
                {
                    s_Invokes.Remove(call);
                }
                if (!call.owner.m_Destroyed)
                {
                    Call(call.owner, call.method, null, false);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (!co.m_Done && co.Ready(endOfFrame))
                {
                    co.Step();
                }
            }
            s_Coroutines.RemoveAll(co => co.m_Done);
        }
    }
}

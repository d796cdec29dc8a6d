// Stand-in for Unity's player loop (UnityEngine): the scene registry, lifecycle messages and simulated frames that tests and the player step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        /// <summary>
        /// Each Step advances game time by a fixed 1/30 second scaled by timeScale, whereas Unity
        /// measures deltaTime from how long the real frame took.
        /// </summary>
        const float frameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();

        // Adds a tree built off-scene (clone or new object) to the scene and runs Awake/OnEnable.
        internal static void Register(GameObject go)
        {
            AddTree(go);
            RefreshTree(go);
        }

        static void AddTree(GameObject go)
        {
            go.m_asset = false;
            if (!objects.Contains(go))
                objects.Add(go);
            foreach (Transform child in go.transform.m_children)
                AddTree(child.m_go);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                Refresh(c);
            foreach (Transform child in go.transform.m_children.ToArray())
                RefreshTree(child.m_go);
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable state in line with its object's active state.
        internal static void Refresh(Component c)
        {
            if (c is not Behaviour b || b.m_go is null || b.m_go.m_asset || b.m_destroyed)
                return;
            bool active = b.m_go.activeInHierarchy;
            if (active && !b.m_awoken)
            {
                b.m_awoken = true;
                behaviours.Add(b);
                Messages.Call(b, "Awake", null, false);
                if (b.m_destroyed)
                    return;
                active = b.m_go.activeInHierarchy;
            }
            bool want = active && b.m_enabled;
            if (want && !b.m_onEnabled)
            {
                b.m_onEnabled = true;
                Messages.Call(b, "OnEnable", null, false);
            }
            else if (!want && b.m_onEnabled)
            {
                b.m_onEnabled = false;
                Messages.Call(b, "OnDisable", null, false);
            }
            if (!b.m_go.activeInHierarchy)
                StopCoroutines(b);
        }

        static void StopCoroutines(Behaviour b)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)b)
                    co.done = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.m_destroyed)
                return;
            if (o is GameObject go)
            {
                go.transform.m_parent?.m_children.Remove(go.transform);
                go.transform.m_parent = null;
                DestroyTree(go);
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not permitted.");
            else if (o is Component c)
            {
                Teardown(c);
                c.m_go?.m_components.Remove(c);
            }
            else
                o.m_destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                Teardown(c);
            foreach (Transform child in go.transform.m_children.ToArray())
                DestroyTree(child.m_go);
            go.m_destroyed = true;
            objects.Remove(go);
        }

        static void Teardown(Component c)
        {
            if (c.m_destroyed)
                return;
            if (c is Behaviour b)
            {
                if (b.m_onEnabled)
                {
                    b.m_onEnabled = false;
                    Messages.Call(b, "OnDisable", null, false);
                }
                if (b.m_awoken)
                    Messages.Call(b, "OnDestroy", null, false);
                StopCoroutines(b);
                invokes.RemoveAll(i => i.owner == (object)b);
            }
            c.m_destroyed = true;
        }

        static bool Alive(Behaviour b) => !b.m_destroyed && b.m_enabled && b.m_go.activeInHierarchy;

        /// <summary>
        /// Step sends only Start, Update and LateUpdate and resumes Invoke calls and coroutines;
        /// there is no FixedUpdate, physics or rendering stage as in Unity's loop.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += frameTime;

            Behaviour[] all = behaviours.ToArray();
            foreach (Behaviour b in all)
                if (!b.m_started && Alive(b))
                {
                    b.m_started = true;
                    Messages.Call(b, "Start", null, false);
                }
            foreach (Behaviour b in all)
                if (b.m_started && Alive(b))
                    Messages.Call(b, "Update", null, false);
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.due > Time.time + 1e-5f || !invokes.Contains(inv))
                    continue;
                if (inv.rate > 0f)
                    inv.due += inv.rate;
                else
                    invokes.Remove(inv);
                if (!Messages.Call(inv.owner, inv.method, null, false))
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && (c.owner.m_destroyed || !c.owner.m_go.activeInHierarchy))
                    c.done = true;
                if (c.Ready)
                    c.Resume();
            }
            foreach (Behaviour b in all)
                if (b.m_started && Alive(b))
                    Messages.Call(b, "LateUpdate", null, false);
            foreach (Coroutine c in coroutines.ToArray())
                if (c.endOfFrame && !c.done)
                    c.Resume();
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.m_destroyed);
            Input.EndFrame();
        }

        // Game time has reached the end; while timeScale is 0, real time counts instead.
        static bool Passed(float gameEnd, float realEnd) => Time.time >= gameEnd || (Time.timeScale <= 0f && Time.realtimeSinceStartup >= realEnd);

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - 1e-5f, realEnd = Time.realtimeSinceStartup + seconds - 1e-5f;
            while (!Passed(end, realEnd))
                Step();
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.time + maxSeconds, realEnd = Time.realtimeSinceStartup + maxSeconds;
            while (!condition())
            {
                if (Passed(end, realEnd))
                    return false;
                Step();
            }
            return true;
        }

        // Sends a message (OnApplicationQuit) to every awoken behaviour.
        public static void Broadcast(string methodName)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.m_destroyed)
                    Messages.Call(b, methodName, null, false);
        }

        public static void Reset()
        {
            // A teardown may make new objects (a singleton looked up in OnDisable); they go too.
            for (int round = 0; round < 4 && objects.Count > 0; round++)
                foreach (GameObject go in objects.ToArray())
                    if (go.transform.m_parent is null)
                        DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.Clear();
            Debug.lines.Clear();
            Debug.exceptions.Clear();
            Application.quitCalled = false;
            Application.lastOpenedUrl = null;
            Camera.main = null;
            RenderTexture.active = null;
            WWW.requests.Clear();
            AndroidJavaObject.calls.Clear();
            Resources.ClearCache();
            PlayerPrefs.DropCache();
        }
    }
}

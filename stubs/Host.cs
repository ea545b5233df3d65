// The host's part of the engine stand-in (not Unity's API): what Unity itself does around the
// scripts. Scenes are registered by name and built in code; a frame runs Start, Update, the
// due Invokes, the coroutines and the tweens; a key is pressed for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static bool loading;

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string name, Action build) => scenes[name] = build;

        // Destroys the current scene, builds the named one, then wakes its active objects.
        public static void Load(string name)
        {
            foreach (var o in objects.ToList()) Object.Destroy(o);
            loading = true;
            scenes[name]();
            loading = false;
            foreach (var o in objects.ToList())
                if (o.activeInHierarchy) foreach (var b in o.behaviours) b.Wake();
        }

        public static void Press(KeyCode key) => Input.down.Add(key);

        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.behaviours).ToList();
            foreach (var b in live.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in live)
                if (b && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var i in invokes.ToList())
                if (Time.time >= i.due && invokes.Remove(i)) Send(i.owner, i.method);
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.Ready) r.Step();
            DG.Tweening.Tweener.UpdateAll();
            Input.down.Clear();
        }

        // Calls a message by name, public or private, if the script has it.
        internal static void Send(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        int frame;

        // Resumes from the next frame on, once what it yielded has stopped waiting.
        public bool Ready => frame < Time.frameCount && !(steps.Current is CustomYieldInstruction y && y.keepWaiting);

        public void Step()
        {
            frame = Time.frameCount;
            if (!steps.MoveNext()) Host.routines.Remove(this);
        }
    }
}

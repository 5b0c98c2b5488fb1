// Stand-in for the Unity engine's player loop, with Time, coroutines and WaitForSeconds: written
// for this project, not Unity's code. Engine is not a Unity API: the example drives it. It builds
// the scene between Reset and Load (no Awake runs meanwhile), then runs frames of a fixed,
// simulated step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ChartboostSDK;
using DG.Tweening;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float time;
        internal bool done;
    }

    public static class Engine
    {
        public const float step = 1f / 30f;
        public static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Object> destroys = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int building;
        static int frameCount;
        static double time;
        static double realtime;

        // A fresh start: the old scene and the stand-ins' state are gone; building begins.
        public static void Reset()
        {
            foreach (Transform root in roots.ToArray())
            {
                Object.DestroyImmediate(root.gameObject);
            }
            destroys.Clear();
            coroutines.Clear();
            later.Clear();
            GoogleMobileAds.Api.InterstitialAd.offline = false;
            ShortcutExtensions.tweens.Clear();
            Chartboost.Reset();
            Time.timeScale = 1;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            time = realtime = frameCount = 0;
            building = 1;
        }

        // The scene's behaviours Awake in creation order.
        public static void Load()
        {
            building = 0;
            Wake();
        }

        internal static void Wake()
        {
            if (building > 0)
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            }
        }

        public static void Frame()
        {
            frameCount++;
            // Unlike Unity, where frame length follows real time, every frame here is exactly step
            // long, so deltaTime is step times timeScale.
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            // Unlike Unity's wall-clock realtimeSinceStartup, this moves one unscaled step per
            // frame, however much real time passes.
            realtime += step;
            // Whole 1/1024 s ticks, exact in a float: 30 frames make exactly one second.
            Time.time = (float)(Math.Round(time * 1024) / 1024);
            Time.realtimeSinceStartup = (float)(Math.Round(realtime * 1024) / 1024);
            foreach (Component component in components.ToArray())
            {
                if (component is AudioSource source)
                {
                    source.Advance(step);
                }
                else if (component is MonoBehaviour behaviour && Live(behaviour))
                {
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                    if (Live(behaviour))
                    {
                        Call(behaviour, "Update");
                    }
                }
            }
            Action[] answers = later.ToArray();
            later.Clear();
            foreach (Action answer in answers)
            {
                answer();
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!Live(coroutine.owner))
                {
                    coroutine.done = true;
                }
                else if (!coroutine.done && frameCount >= coroutine.frame && Time.time >= coroutine.time)
                {
                    Resume(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            ShortcutExtensions.Step(Time.deltaTime);
            foreach (Object obj in destroys.ToArray())
            {
                Object.DestroyImmediate(obj);
            }
            destroys.Clear();
            foreach (Component component in components.ToArray())
            {
                // Unity lays out a grid when its canvas rebuilds; here every active
                // GridLayoutGroup is laid out at the end of each frame, whether or not anything
                // changed.
                if (component is UI.GridLayoutGroup grid && grid.gameObject.activeInHierarchy)
                {
                    grid.Layout();
                }
            }
        }

        // A service stand-in's answer, given on the next frame as a real service answers later.
        public static void Later(Action answer) => later.Add(answer);

        static bool Live(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.awoken && behaviour.gameObject.activeInHierarchy;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Resume(coroutine);
            return coroutine;
        }

        internal static void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.routine == routine)
                {
                    coroutine.done = true;
                }
            }
        }

        // Runs to the next yield: null waits a frame, WaitForSeconds scaled time.
        static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.done = true;
                return;
            }
            coroutine.frame = frameCount + 1;
            // Any other yielded value, such as a Coroutine or a nested IEnumerator, waits just one
            // frame here, whereas Unity waits for it to finish.
            coroutine.time = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        // Sends a message as Unity does; an exception in a script is logged and the game goes on.
        internal static void Call(Component component, string name, object value = null)
        {
            var key = (component.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}

// Stand-in for Unity's player loop, the part of the engine that the host drives: it runs frames
// (Start, Update, Invoke timers, deferred Destroy) over the scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static float time;

        /// <summary>The scene's root objects, in creation order.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Action[] queued = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in queued) action();
            // Objects made by a Start are started in the same frame, before any Update.
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b != null && b.awoken && !b.started && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        b.Call("Start");
                        again = true;
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b != null && b.started && b.gameObject.activeInHierarchy) b.Call("Update");
            }
            foreach (var timer in timers.ToArray())
            {
                if (timer.Key > time + 1e-4f) continue;
                timers.Remove(timer);
                timer.Value();
            }
            Object[] doomed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in doomed)
            {
                if (obj.destroyed) continue;
                if (obj is GameObject go)
                {
                    go.MarkDestroyed();
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                }
                else obj.destroyed = true;
            }
        }

        /// <summary>Clears the scene, timers and queues, as a new launch of the game would find them.</summary>
        public static void Reset()
        {
            roots.Clear();
            behaviours.Clear();
            timers.Clear();
            nextFrame.Clear();
            destroyQueue.Clear();
            Debug.unityLogger.logEnabled = true;
        }
    }
}

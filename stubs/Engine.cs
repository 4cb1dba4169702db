/*
 * Stand-in for the Unity engine, the host that loads the game's scripts; it is not part of the
 * game. The frame loop (Start before the first Update, Update, coroutines)
 * and the clock and input that whatever plays the host's part sets.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();

        /// <summary>Empties the scene, as loading a new one would.</summary>
        public static void Clear()
        {
            Transform.roots.Clear();
            waiting.Clear();
            Time.time = 0f;
        }

        /// <summary>One frame: Start where it has not run yet and Update on every active behaviour, then due coroutines.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var b in GameObject.Active(Transform.roots).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
                b.Send("Update");
            }
            var due = waiting.FindAll(w => w.at <= Time.time);
            waiting.RemoveAll(w => w.at <= Time.time);
            due.ForEach(w => Resume(w.routine));
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>Whether the left button is held.</summary>
        public static bool mouseButton;
        public static bool GetMouseButton(int button) => button == 0 && mouseButton;
    }
}

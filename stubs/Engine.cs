// Stands in for Unity's player loop. The host builds a scene, sets Input and runs frames at a
// fixed step; each frame runs Start (once), FixedUpdate, Update, due invokes, due coroutines
// and OnGUI on the enabled behaviours of active objects, as Unity orders them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        internal static List<Timer> invokes = new List<Timer>();
        static List<Timer> routines = new List<Timer>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static int frame;

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float time, repeat;
            public int frame;
        }

        // Clears what a new process would start without: the scene, the clock and PlayerPrefs.
        public static void Reset()
        {
            scene.Clear();
            invokes.Clear();
            routines.Clear();
            started.Clear();
            PlayerPrefs.DeleteAll();
            frame = 0;
            Time.time = Time.timeSinceLevelLoad = 0;
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.FloorToInt(seconds / Time.deltaTime + 0.5f); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            Time.time = Time.timeSinceLevelLoad = frame * Time.deltaTime;
            foreach (MonoBehaviour behaviour in Running())
                if (started.Add(behaviour))
                    behaviour.Call("Start", null);
            foreach (MonoBehaviour behaviour in Running())
                behaviour.Call("FixedUpdate", null);
            foreach (MonoBehaviour behaviour in Running())
                behaviour.Call("Update", null);
            foreach (Timer invoke in invokes.ToList())
                if (invokes.Contains(invoke) && Due(invoke))
                {
                    if (invoke.repeat > 0)
                        invoke.time += invoke.repeat;
                    else
                        invokes.Remove(invoke);
                    invoke.owner.Call(invoke.method, null);
                }
            foreach (Timer routine in routines.ToList())
                if (routine.frame <= frame && Due(routine))
                {
                    routines.Remove(routine);
                    Step(routine);
                }
            GUI.drawn.Clear();
            foreach (MonoBehaviour behaviour in Running())
            {
                GUI.matrix = Matrix4x4.identity;
                behaviour.Call("OnGUI", null);
            }
            Input.Clear();
            frame++;
        }

        internal static void Step(Timer routine)
        {
            if (!routine.routine.MoveNext())
                return;
            routine.frame = frame + 1;
            // A yielded value other than WaitForSeconds resumes on the next frame here, where
            // Unity waits for a yielded Coroutine to finish.
            routine.time = routine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            routines.Add(routine);
        }

        static bool Due(Timer timer)
        {
            MonoBehaviour owner = timer.owner;
            // A coroutine whose behaviour is disabled or whose object is inactive waits here until
            // both are back, where Unity keeps running it on a disabled behaviour and stops it
            // when the object is deactivated.
            return timer.time <= Time.time + 0.0001f && scene.Contains(owner.gameObject) && owner.gameObject.activeSelf && owner.enabled;
        }

        static List<MonoBehaviour> Running()
        {
            return scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

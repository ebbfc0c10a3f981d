// Stand-in for the Unity engine (not Unity's code): the frame loop that the host runs, in place of
// the engine's player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each frame of a fixed step: Start once for each new behaviour, FixedUpdate, physics (gravity;
    /// velocities move bodies, which stay above the ground; trigger messages when colliders start or
    /// stop overlapping), the host's input, Update, coroutines, navigation agents, LateUpdate, then
    /// the destroys that are due.
    /// </summary>
    public static class FrameLoop
    {
        public const float step = 0.02f;
        internal static int frame;

        /// <summary>
        /// The host's input for the next frame: handed to the scripts as its Update phase begins, where
        /// the engine's event system hands on the player's touches.
        /// </summary>
        public static System.Action input;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Empties the scene and restarts the clock, for a new scene.
        /// </summary>
        public static void Clear()
        {
            frame = 0;
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            contacts.Clear();
            Input.axes.Clear();
            input = null;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)System.MathF.Round(seconds / step); n > 0; n--)
            {
                Step();
            }
        }

        public static void Step()
        {
            List<MonoBehaviour> behaviours = All<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            behaviours.ForEach(b => Send(b, "FixedUpdate"));
            foreach (Rigidbody body in All<Rigidbody>())
            {
                body.velocity = body.velocity + Vector3.down * (9.81f * step);
                Vector3 moved = body.transform.position + body.velocity * step;
                body.transform.position = new Vector3(moved.x, System.Math.Max(moved.y, 0), moved.z);
            }
            List<Collider> colliders = All<Collider>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    bool touching = Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius;
                    if (touching ? contacts.Add((a, b)) : contacts.Remove((a, b)))
                    {
                        string message = touching ? "OnTriggerEnter" : "OnTriggerExit";
                        a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, message, b));
                        b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, message, a));
                    }
                }
            }
            input?.Invoke();
            input = null;
            behaviours.ForEach(b => Send(b, "Update"));
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.frame < frame && coroutine.due <= Time.time + 1e-4f)
                {
                    coroutines.Remove(coroutine);
                    if (coroutine.owner)
                    {
                        Resume(coroutine.owner, coroutine.routine);
                    }
                }
            }
            All<NavMeshAgent>().ForEach(agent => agent.Move());
            behaviours.ForEach(b => Send(b, "LateUpdate"));
            foreach (var destroy in destroys.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.obj);
            }
            frame++;
        }

        /// <summary>
        /// Runs a coroutine up to its next yield: WaitForSeconds waits on the loop's clock, anything
        /// else until the next frame.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), frame));
            }
        }

        internal static void Destroy(Object obj, float delay) => destroys.Add((obj, Time.time + delay));

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                gameObject.components.ForEach(c => c.destroyed = true);
                gameObject.transform.children.ForEach(child => Remove(child.gameObject));
            }
        }

        static List<T> All<T>() => objects.SelectMany(g => g.components).OfType<T>().ToList();

        static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour)
            {
                behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): time, input, physics, animation, sound and
// navigation, as plain as the game's scripts and the example need them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => FrameLoop.step;
        public static float time => FrameLoop.frame * FrameLoop.step;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        /// <summary>
        /// For the host: a key pressed (or released with 0) moves an axis.
        /// </summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(FormattableString.Invariant($"{message}"));
        public static void LogError(object message) => Log("Error: " + message);
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>
    /// A sphere around its object's position.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        /// <summary>
        /// The only thing to hit is the ground: the plane y = 0, on layer 0.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            (layerMask & 1) != 0 && origin.y >= 0 && direction.y < 0 && origin.y / -direction.normalized.y <= maxDistance;
    }

    public class AnimationState
    {
        public string name;
        internal float length;
        internal bool loop;
    }

    /// <summary>
    /// A looping clip plays until another starts; a clip played once ends after its length.
    /// </summary>
    public class Animation : Component, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState playing;
        float startTime;

        public void AddClip(string name, float length, bool loop) => states.Add(new AnimationState { name = name, length = length, loop = loop });
        public void Play() => Begin(states[0]);
        public void CrossFade(string animation) => Begin(states.First(s => s.name == animation));
        public int GetClipCount() => states.Count;
        public bool IsPlaying(string name) => playing?.name == name && (playing.loop || Time.time - startTime < playing.length);
        public IEnumerator GetEnumerator() => states.GetEnumerator();

        void Begin(AnimationState state)
        {
            playing = state;
            startTime = Time.time;
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        float? startTime;

        public bool isPlaying => startTime is float start && clip && (loop || Time.time - start < clip.length);
        public void Play() => startTime = Time.time;
    }

    /// <summary>
    /// Moves its object straight towards the destination at speed, along the ground.
    /// </summary>
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        Vector3? destination;

        public float remainingDistance => destination is Vector3 target ? Vector3.Distance(transform.position, target) : 0;
        public void SetDestination(Vector3 target) => destination = new Vector3(target.x, transform.position.y, target.z);

        internal void Move()
        {
            if (destination is Vector3 target)
            {
                Vector3 gap = target - transform.position;
                transform.position = gap.magnitude <= speed * Time.deltaTime ? target : transform.position + gap.normalized * (speed * Time.deltaTime);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }
}

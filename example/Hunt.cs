// The host's part, which the Unity engine plays in the game: builds the hunt scene from the game's
// own components on the stand-in engine, feeds the player's input to them and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Hunt
{
    /// <summary>
    /// Static so that Play, State and the tests reach the current scene; each call to Build
    /// overwrites every one of these fields.
    /// </summary>
    public static GameObject lion, camera, roarer, effect;
    public static GameObject[] deer;
    public static LionControll control;

    /// <summary>
    /// A new scene: the lion at the origin facing +z, two deer ahead of it that roam three waypoints,
    /// a roaring animal, the level tables, a camera following the lion and a short-lived effect.
    /// </summary>
    public static void Build()
    {
        // Must come first: it empties the object list, coroutines, pending destroys, contacts,
        // axes and queued input, and sets the frame count to 0, so a rebuilt scene starts at
        // Time.time 0 with nothing left from the last one.
        FrameLoop.Clear();
        lion = new GameObject("lion");
        lion.AddComponent<Rigidbody>();
        lion.AddComponent<Collider>().radius = 1.5f;
        lion.AddComponent<Lion>();
        lionAudioControl sounds = lion.AddComponent<lionAudioControl>();
        sounds.lionAudioSource = lion.AddComponent<AudioSource>();
        sounds.lionSound_1 = new AudioClip { name = "strike" };
        sounds.lionSound_2 = new AudioClip { name = "leap" };
        sounds.lionSound_3 = new AudioClip { name = "run" };
        Animation skin = Child(lion, "Lion", Vector3.zero).AddComponent<Animation>();
        foreach (string clip in new[] { "Lion_Idle", "Lion_Run", "Lion_backWard" })
        {
            skin.AddClip(clip, 1, true);
        }
        // Played once with a length of 0.5, so IsPlaying for an attack clip turns false half a
        // second after the clip starts; the three clips above loop until another clip starts.
        skin.AddClip("Lion_Attack", 0.5f, false);
        skin.AddClip("Lion_Attack2", 0.5f, false);

        // Found by this tag; its children are added in the order point0, point1, point2, which is
        // the order the waypoint test expects a deer to visit them.
        GameObject wayPoint = new GameObject("wayPoint") { tag = "wayPoint" };
        Child(wayPoint, "point0", new Vector3(-8, 0, 12));
        Child(wayPoint, "point1", new Vector3(8, 0, 12));
        Child(wayPoint, "point2", new Vector3(0, 0, 30));
        // Must follow the lion's creation, since Deer copies the static lion field into each
        // AIAnimal.Player. deer1, of type attack, starts 16 units ahead and deer2, of type Fleet,
        // 9 units ahead.
        deer = new[] { Deer("deer1", AIAnimal.AnimalType.attack, new Vector3(0, 0, 16)), Deer("deer2", AIAnimal.AnimalType.Fleet, new Vector3(0, 0, 9)) };

        // LionControll and GamePlay share this child of the lion, so both follow the lion's
        // transform.
        GameObject hunt = Child(lion, "control", Vector3.zero);
        control = hunt.AddComponent<LionControll>();
        control.moveSetting.ground = 1;
        GamePlay gamePlay = hunt.AddComponent<GamePlay>();
        gamePlay.PlayerVehicle = lion;
        // Both fields get the same array instance that Play and State read as Hunt.deer.
        gamePlay.parkingArea = gamePlay.Enemy_ = deer;

        roarer = new GameObject("roarer");
        roarer.AddComponent<Animation>().AddClip("Roar", 1.5f, false);
        AudioSource roar = roarer.AddComponent<AudioSource>();
        roar.clip = new AudioClip { name = "roar" };
        roarer.AddComponent<DelayAnimation>().roarSound = roar;
        new GameObject("levels").AddComponent<TrollyManagement>();
        camera = new GameObject("camera");
        // 10 units behind and 5 above the lion at the origin facing +z, the same offset that the
        // camera test expects it to keep behind the lion.
        camera.transform.position = new Vector3(0, 5, -10);
        camera.AddComponent<SmoothFollowCSharp>().target = lion.transform;
        effect = new GameObject("effect");
        // The effect carries only a delete component; the effects test expects it gone between 2.9
        // and 3.1 seconds.
        effect.AddComponent<delete>();
    }

    /// <summary>
    /// Sets the parent first, so the given position is taken relative to the parent and the child
    /// follows the parent afterwards.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static GameObject Deer(string name, AIAnimal.AnimalType type, Vector3 position)
    {
        GameObject animal = new GameObject(name) { tag = "deer" };
        animal.transform.position = position;
        animal.AddComponent<NavMeshAgent>();
        Animation clips = animal.AddComponent<Animation>();
        foreach (string clip in new[] { "Deer_Idle", "Deer_Walk", "Deer_Run" })
        {
            clips.AddClip(clip, 1, true);
        }
        clips.AddClip("Deer_Death", 2, false);
        AIAnimal ai = animal.AddComponent<AIAnimal>();
        ai.Player = lion;
        ai.type = type;
        ai.walkSpeed = 0.5f;
        ai.runSpeed = 4;
        animal.AddComponent<EnemyHealthSystem>();
        animal.AddComponent<Collider>();
        return animal;
    }

    /// <summary>
    /// Builds one scene and plays standard input until it ends, when ReadLine returns null; any
    /// line other than wait takes effect only at the next wait.
    /// </summary>
    public static void Main()
    {
        Build();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Play(line);
        }
    }

    /// <summary>
    /// One thing the player does, as the README lists them; the scripts get it in the next frame.
    /// </summary>
    public static void Play(string line)
    {
        // RemoveEmptyEntries lets repeated spaces pass; an empty or blank line gives no words, so
        // FirstOrDefault is null and the default case reports the line.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes 0.5 parse the same in every locale; a missing word throws
        // IndexOutOfRangeException and a bad number FormatException, and both are caught below as
        // unknown lines.
        float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
        // Axis commands are named by the controller's own input settings, so a line such as
        // "Horizontal 1" from the tests works only if one of these holds that name.
        string[] axes = { control.inputSetting.FORWARD_AXIS, control.inputSetting.TURN_AXIS, control.inputSetting.JUMP_AXIS };
        try
        {
            switch (word.FirstOrDefault())
            {
                // The only command that advances time: it runs the frames at once and then prints
                // the state; wait 0.5, for example, runs 25 frames of 0.02 s.
                case "wait": FrameLoop.Run(Number(1)); Console.WriteLine(State()); break;
                // Numbers are parsed now and captured, and += chains the actions, so several lines
                // before a wait all run, in order, when the next frame invokes and clears
                // FrameLoop.input.
                case "Move": Vector2 move = new Vector2(Number(1), Number(2)); FrameLoop.input += () => control.Move(move); break;
                case "MoveEnd": FrameLoop.input += control.MoveEnd; break;
                case "JumpInput": FrameLoop.input += () => control.JumpInput(null); break;
                case "JumpInputDone": FrameLoop.input += () => control.JumpInputDone(null); break;
                case "Attack_2": FrameLoop.input += () => control.Attack_2(null); break;
                case string axis when axes.Contains(axis): float value = Number(1); FrameLoop.input += () => Input.SetAxis(axis, value); break;
                default: Console.WriteLine("unknown: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // Only parse errors and missing words are reported this way; any other exception from
            // the scripts still propagates.
            Console.WriteLine("unknown: " + line);
        }
    }

    static string State()
    {
        static string Clip(GameObject o)
        {
            Animation clips = o.transform.GetComponentInChildren<Animation>();
            // Reports the first clip, in the order added, that IsPlaying accepts, or - when none
            // is playing.
            return clips.Cast<AnimationState>().FirstOrDefault(s => clips.IsPlaying(s.name))?.name ?? "-";
        }
        AudioSource sound = lion.GetComponent<AudioSource>();
        // Invariant formatting keeps the decimal point fixed; the sound part shows the clip name
        // only while the lion's AudioSource is playing.
        string state = FormattableString.Invariant($"{Time.time:F2}s lion {lion.transform.position} heading {lion.transform.eulerAngles.y:F0} {Clip(lion)} sound {(sound.isPlaying ? sound.clip.name : "-")}");
        foreach (GameObject animal in deer)
        {
            AIAnimal ai = animal.GetComponent<AIAnimal>();
            state += FormattableString.Invariant($" | {animal.name} {animal.transform.position} {Clip(animal)} health {animal.GetComponent<EnemyHealthSystem>().health} sight {ai.playerOnSight} dead {ai.dead}");
        }
        GameObject[] all = { lion, roarer, camera, effect };
        // An Object converts to false once destroyed, so this lists the names of the removed
        // objects among the lion, roarer, camera, effect and deer.
        return state + $" | roar {Clip(roarer)} | camera {camera.transform.position} | gone: {string.Join(", ", all.Concat(deer).Where(o => !o).Select(o => o.name))}";
    }
}

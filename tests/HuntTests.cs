/*
 * Tests share Hunt's static scene and FrameLoop's static state, so the assembly attribute below
 * turns off parallel runs and every test starts with Hunt.Build, which clears whatever the last
 * test left. Time advances only through "wait" lines, at 50 frames of 0.02 s per second, or
 * through direct FrameLoop.Step calls where a test checks every frame; other lines queue input for
 * the next frame. Assertions then read positions, headings, playing clips, sounds and health
 * straight from the components.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's hunt scene and plays a player's input lines through it.
/// </summary>
public class HuntTests
{
    /// <summary>
    /// These properties reread Hunt.lion on each use, so they follow the new lion after every
    /// Build.
    /// </summary>
    static Transform lion => Hunt.lion.transform;
    static AudioSource sound => Hunt.lion.GetComponent<AudioSource>();
    static lionAudioControl sounds => Hunt.lion.GetComponent<lionAudioControl>();

    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Hunt.Play(line);
        }
    }

    /// <summary>
    /// GetComponentInChildren, because the lion's Animation sits on a child while a deer's sits on
    /// the deer itself.
    /// </summary>
    static bool Playing(GameObject target, string clip) => target.transform.GetComponentInChildren<Animation>().IsPlaying(clip);

    /// <summary>
    /// Puts a deer at the lion's side once the hunt has started, so the lion touches it.
    /// </summary>
    static GameObject Beside(int index, Vector3 offset)
    {
        // The same 1.1 s lead the other tests give before input; the second test shows that the
        // lion ignores controls through the first 0.9 s.
        Play("wait 1.1");
        GameObject deer = Hunt.deer[index];
        deer.transform.position = lion.position + offset;
        Play("wait 0.1");
        return deer;
    }

    [Fact]
    public void StickRunsTheLionWhereItFacesAndMoveEndStopsIt()
    {
        Hunt.Build();
        Play("wait 1.1", "Horizontal 1", "wait 0.5", "Horizontal 0", "Move 0 1", "wait 0.5");
        // Half a second of full turn axis gives 50 degrees, that is 100 degrees a second.
        Assert.Equal(50, lion.eulerAngles.y, 0);
        // The bearing of the lion's position from the origin equals its heading, so it ran
        // straight along the way it faces.
        Assert.Equal(50, Mathf.Rad2Deg * System.MathF.Atan2(lion.position.x, lion.position.z), 0);
        Assert.InRange(lion.position.magnitude, 5.5f, 6.1f);
        Assert.True(Playing(Hunt.lion, "Lion_Run"));
        Assert.True(sound.isPlaying && sound.loop && sound.clip == sounds.lionSound_3);

        Play("MoveEnd", "wait 0.1");
        Vector3 stopped = lion.position;
        Play("wait 0.5");
        // Vector3 equality here is exact, so any drift after MoveEnd fails the test.
        Assert.Equal(stopped, lion.position);
        Assert.True(Playing(Hunt.lion, "Lion_Idle"));

        // running again after the stop starts the run sound again
        Play("Move 0 1", "wait 0.1");
        Assert.True(sound.isPlaying && sound.clip == sounds.lionSound_3);
    }

    [Fact]
    public void ControlsWaitForTheStartAndBlockDuringAStrike()
    {
        Hunt.Build();
        Play("Move 0 -1", "Horizontal 1", "wait 0.9");
        Assert.Equal(Vector3.zero, lion.position);
        Assert.Equal(0, lion.eulerAngles.y, 0);

        // the stick pointing back walks back at backwardVel, 3 units a second
        Play("Horizontal 0", "wait 0.6");
        Assert.InRange(lion.position.magnitude, 1.2f, 1.6f);
        Assert.True(Playing(Hunt.lion, "Lion_backWard"));

        Play("MoveEnd", "Attack_2", "wait 0.1", "Move 0 1", "wait 0.3");
        Vector3 striking = lion.position;
        Play("Attack_2", "wait 0.1");
        Assert.Equal(striking, lion.position);
        // the second strike, within 0.6 s, did not start the clip again
        Play("wait 0.1");
        // The attack clip lasts 0.5 s and the second strike came about 0.4 s after the first; a
        // restart would keep the clip playing until about 0.9 s, so seeing it stopped at about 0.6
        // s shows there was no restart.
        Assert.False(Playing(Hunt.lion, "Lion_Attack2"));
    }

    [Fact]
    public void JumpFarFromTheDeerLeapsForwardAndLands()
    {
        Hunt.Build();
        Play("wait 1.1", "JumpInput", "wait 0.1");
        Assert.True(lion.position.y > 0);
        Assert.True(Playing(Hunt.lion, "Lion_Attack"));
        Assert.True(sound.isPlaying && sound.clip == sounds.lionSound_2);

        Play("JumpInputDone", "wait 0.5");
        Assert.True(lion.position.z > 0.5f);
        Vector3 landed = lion.position;
        Assert.Equal(0, landed.y, 2);
        Play("wait 0.2");
        Assert.Equal(landed, lion.position);
    }

    [Fact]
    public void JumpNearTheDeerStrikes()
    {
        Hunt.Build();
        // An offset of 1 is inside the 2-unit sum of radii, so lion and deer touch.
        Beside(0, new Vector3(0, 0, 1));
        Play("JumpInput", "wait 0.1");
        Assert.True(Playing(Hunt.lion, "Lion_Attack2"));
        Assert.True(sound.isPlaying && sound.clip == sounds.lionSound_1);
    }

    [Fact]
    public void StrikesInContactHurtAndKillTheDeer()
    {
        Hunt.Build();
        GameObject deer = Beside(0, new Vector3(0, 0, 1));
        EnemyHealthSystem health = deer.GetComponent<EnemyHealthSystem>();
        AIAnimal ai = deer.GetComponent<AIAnimal>();
        // a touch with no attack clip playing strikes nothing
        Play("wait 0.5");
        Assert.Equal(3, health.health);
        Assert.False(ai.playerOnSight);

        Play("Attack_2", "wait 0.3");
        Assert.True(ai.playerOnSight);
        // Health goes from 3 to 1, so this strike took 2; the jump strike below takes 2 more, down
        // to -1.
        Assert.Equal(1, health.health);
        Assert.False(ai.dead);
        // Waiting 0.4 s lets the first attack clip end before the jump starts a new strike.
        Play("wait 0.4", "JumpInput", "wait 0.3");
        Assert.Equal(-1, health.health);
        Assert.True(ai.dead);
        Assert.True(Playing(deer, "Deer_Death"));
    }

    [Fact]
    public void ABlowWhoseContactEndedFirstDoesNoHarm()
    {
        Hunt.Build();
        // 1.8 is just inside the 2-unit sum of radii, so a short move by the deer ends contact
        // before the 0.2 s delay in EnemyHealthSystem.attack passes.
        GameObject deer = Beside(1, new Vector3(1.8f, 0, 0));
        // the Fleet deer notices the strike and is out of reach before it lands
        Play("Attack_2", "wait 0.5");
        Assert.True(deer.GetComponent<AIAnimal>().playerOnSight);
        Assert.Equal(3, deer.GetComponent<EnemyHealthSystem>().health);
    }

    [Fact]
    public void DeerWalkTheWaypointsInChildOrder()
    {
        Hunt.Build();
        GameObject deer = Hunt.deer[1];
        AIAnimal ai = deer.GetComponent<AIAnimal>();
        // A faster walk shortens the loop; the assertion below checks that the agent takes this
        // speed.
        ai.walkSpeed = 5;
        Transform wayPoint = GameObject.FindGameObjectWithTag("wayPoint").transform;
        List<int> visits = new List<int>();
        // The cap of 60 s of game time, 3000 frames, makes a stuck deer fail the test instead of
        // looping forever.
        while (visits.Count < 4 && Time.time < 60)
        {
            FrameLoop.Step();
            // 0.6 is the nearness counted as a visit; FirstOrDefault with -1 as its default gives
            // -1 when no waypoint is that close.
            int near = Enumerable.Range(0, 3).FirstOrDefault(i => Vector3.Distance(wayPoint.GetChild(i).position, deer.transform.position) < 0.6f, -1);
            // A deer stays near a waypoint for several frames, so only a change of waypoint counts
            // as a new visit.
            if (near >= 0 && (visits.Count == 0 || visits[^1] != near))
            {
                visits.Add(near);
            }
            Assert.True(Playing(deer, "Deer_Walk"));
            Assert.Equal(5, deer.GetComponent<NavMeshAgent>().speed);
        }
        // four visits in order pass from the last child back to the first
        Assert.Equal(4, visits.Count);
        // Each visit after the first must be the previous index plus one, modulo 3, so 2 is
        // followed by 0.
        Assert.All(visits.Skip(1), (next, i) => Assert.Equal((visits[i] + 1) % 3, next));
    }

    [Fact]
    public void DeerInSightFleeOrCloseIn()
    {
        Hunt.Build();
        // One frame of time is enough for every Start to run before the flags are set by hand.
        Play("wait 0.1");
        foreach (GameObject deer in Hunt.deer)
        {
            deer.GetComponent<AIAnimal>().playerOnSight = true;
        }
        Play("wait 0.2");
        Assert.All(Hunt.deer, deer => Assert.True(Playing(deer, "Deer_Run")));
        Assert.All(Hunt.deer, deer => Assert.Equal(4, deer.GetComponent<NavMeshAgent>().speed));
        Play("wait 5");
        // the attack deer stops 1.5 units short of the lion, the Fleet deer 8 units away from it
        Assert.Equal(1.5f, Vector3.Distance(Hunt.deer[0].transform.position, lion.position), 2);
        Assert.Equal(8, Vector3.Distance(Hunt.deer[1].transform.position, lion.position), 2);
    }

    [Fact]
    public void TheAnimalRoarsAtTwoSecondsAndAgainLater()
    {
        Hunt.Build();
        AudioSource roar = Hunt.roarer.GetComponent<AudioSource>();
        // 1.9 s is just before the first roar is due and 2.1 s just after it.
        Play("wait 1.9");
        Assert.False(roar.isPlaying || Playing(Hunt.roarer, "Roar"));
        Play("wait 0.2");
        Assert.True(roar.isPlaying && Playing(Hunt.roarer, "Roar"));
        Play("wait 2");
        // Stepping frame by frame catches the exact frame on which the second roar starts.
        while (!Playing(Hunt.roarer, "Roar"))
        {
            FrameLoop.Step();
        }
        // a pause of 5 to 7 seconds, then the first 2 second delay again
        Assert.InRange(Time.time, 9, 11.1f);
        Assert.True(roar.isPlaying);
    }

    [Fact]
    public void TheCameraFollowsBehindAndAbove()
    {
        Hunt.Build();
        Transform camera = Hunt.camera.transform;
        Play("wait 1", "Horizontal 1", "wait 0.9", "Horizontal 0", "Move 0 1", "wait 2");
        // 10 units behind along the lion's facing and 5 up, the offset at which Hunt.Build places
        // the camera.
        Vector3 behind = lion.position - lion.TransformDirection(Vector3.forward) * 10 + Vector3.up * 5;
        Assert.True(Vector3.Distance(behind, camera.position) < 0.2f);
        Assert.True(Vector3.Distance((lion.position - camera.position).normalized, camera.rotation * Vector3.forward) < 0.01f);

        // With no target the camera must stay where it was.
        Hunt.camera.GetComponent<SmoothFollowCSharp>().target = null;
        Vector3 left = camera.position;
        Play("wait 0.5");
        Assert.Equal(left, camera.position);
    }

    [Fact]
    public void EffectsRemoveThemselves()
    {
        Hunt.Build();
        Play("wait 2.9");
        Assert.True(Hunt.effect);
        Play("wait 0.2");
        Assert.False(Hunt.effect);

        // Rebuilding clears the old scene, so this effect is a new one; deleteMe removes it within
        // 0.1 s instead of waiting about 3 s.
        Hunt.Build();
        Hunt.effect.GetComponent<delete>().deleteMe();
        Play("wait 0.1");
        Assert.False(Hunt.effect);
    }
}

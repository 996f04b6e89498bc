/*
 * Drives the boss in scene 4. The warning trigger sounds only once. The sight trigger slows time
 * to 0.2 for a five-second intro and then wakes the octopus. The octopus then alternates every six
 * seconds between chasing and blocking. Tail strikes remove the eight tentacles until the last one
 * kills it and opens the boss door. Arms and Wake give the later tests the tentacles and an
 * already woken boss.
 */
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    /// <summary>
    /// FindObjectOfType only sees active objects, so this gives an empty array rather than throwing
    /// when no OctoAI is active.
    /// </summary>
    static OctoTentacle[] Arms => Object.FindObjectOfType(typeof(OctoAI)) is OctoAI octo ? octo.GetComponentsInChildren<OctoTentacle>() : new OctoTentacle[0];

    // Level 3 with the subject by the octopus and the intro played.
    void Wake()
    {
        // The 5.1 seconds run past the five-second slowed intro timed in the sight test, so the
        // octopus is awake when Wake returns.
        Enter(4);
        Subject.transform.position = new Vector3(190, 0, 0);
        Scenes.Enter(GameObject.Find("OctoSight"), Subject);
        Host.Run(5.1f);
    }

    [Fact]
    public void BossAheadWarnsOnce()
    {
        Enter(4);
        var warning = GameObject.Find("BossAhead");
        var sound = warning.GetComponent<AudioSource>();
        Scenes.Enter(warning, Subject);
        Assert.True(sound.isPlaying);
        Host.Step();
        // The sound is stopped by hand so that the second Enter can show the warning does not
        // start it again.
        sound.Stop();
        Scenes.Enter(warning, Subject);
        Assert.False(sound.isPlaying);
    }

    [Fact]
    public void OctoSightSlowsTimeForTheIntroThenWakesTheOctopus()
    {
        Enter(4);
        var sight = GameObject.Find("OctoSight");
        var sounds = sight.GetComponents<AudioSource>();
        Scenes.Enter(sight, Subject);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.NotNull(GameObject.Find("OctoIntro"));
        Assert.True(sounds[1].isPlaying);
        Host.Run(4.9f);
        Assert.Equal(0.2f, Time.timeScale);
        Host.Run(0.2f);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("OctoIntro"));
        Assert.True(sounds[0].isPlaying);
        Assert.All(Arms, arm => Assert.Equal(15, arm.damage));
    }

    [Fact]
    public void OctopusChasesThenBlocksInTurn()
    {
        Wake();
        var octopus = GameObject.Find("Octopus");
        var animator = octopus.GetComponent<Animator>();
        // An x scale of -1 is the facing the boss takes on waking. The octopus must have moved to
        // between 180.01 and the subject's 190.
        Assert.Equal(-1, GameObject.Find("OctoAI").transform.localScale.x);
        Assert.InRange(octopus.transform.position.x, 180.01f, 190);

        // After six more seconds the octopus blocks and arm damage drops to 0. Six seconds later
        // blocking ends and damage is back at 15.
        Host.Run(6);
        Assert.True(animator.GetBool("block"));
        Assert.All(Arms, arm => Assert.Equal(0, arm.damage));
        Host.Run(6);
        Assert.False(animator.GetBool("block"));
        Assert.All(Arms, arm => Assert.Equal(15, arm.damage));
    }

    [Fact]
    public void TentaclesHurtTheSubjectAndTheLastOneKillsTheOctopus()
    {
        Wake();
        var health = Subject.GetComponent<SubjectHealth>();
        Scenes.Enter(Arms[0].gameObject, Subject);
        // A single arm touching the subject takes 15 of its 100 health.
        Assert.Equal(85, health.currentHealth);

        var tail = Child("Subject", "TailAttack");
        tail.SetActive(true);
        Host.Step();
        var octopus = GameObject.Find("Octopus").GetComponent<Animator>();
        var arms = Arms;
        Assert.Equal(8, arms.Length);
        // Each arm needs two tail hits: the first starts its blood particles, the second removes
        // it after a step. Panic is set after every loss, and die only after the eighth (i == 7).
        for (int i = 0; i < arms.Length; i++)
        {
            Scenes.Enter(tail, arms[i].gameObject);
            Assert.True(arms[i].transform.Find("Blood").GetComponent<ParticleSystem>().isPlaying);
            Scenes.Enter(tail, arms[i].gameObject);
            Host.Step();
            Assert.True(arms[i] == null);
            Assert.True(octopus.GetBool("panic"));
            Assert.Equal(i == 7, octopus.GetBool("die"));
        }
        Assert.True(Find<Animator>("BossDoor").GetBool("open"));
        // 2.6 seconds after the last arm falls, the Octopus object is gone.
        Host.Run(2.6f);
        Assert.Null(GameObject.Find("Octopus"));
    }
}

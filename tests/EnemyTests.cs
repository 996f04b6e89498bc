/*
 * Exercises the enemies in scene 2 through their triggers, damage calls and the host's time steps.
 * It covers shooting when the subject is in range, dart damage by dart type and hiding behind a
 * crouch. It also covers patrol and turning at a bound, wound sprites by damage taken, death and
 * the kill count, chasing after a hit, ceiling crushes and the Sky trigger. Each test starts from
 * Enter(2) and moves the host on with Host.Run or Host.Step before asserting.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Enemies and their hitboxes are looked up by object name, so "Enemy 1" counts as gone once
    /// that object is destroyed.
    /// </summary>
    static EnemyAI Enemy(int n) => Find<EnemyAI>("Enemy " + n);
    static GameObject Hitbox(int n) => Child("Enemy " + n, "Hitbox");

    [Fact]
    public void EnemyStandsToShootDartsThatHurtTheSubject()
    {
        Enter(2);
        var enemy = Enemy(1);
        Scenes.Enter(enemy.gameObject, Subject);
        // Half a second with the subject in range is enough for the enemy to stand and raise its
        // arm. It also raises underAttack to 1 and fires a SmallDart clone.
        Host.Run(0.5f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isAttacking"));
        Assert.True(enemy.arm.activeSelf);
        Assert.False(enemy.transform.GetChild(0).GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, LevelMan.underAttack);
        Assert.True(enemy.GetComponents<AudioSource>()[2].isPlaying);
        var dart = GameObject.Find("SmallDart(Clone)");
        Assert.True(dart.transform.position.x < 50);

        var health = Subject.GetComponent<SubjectHealth>();
        // A dart that hits the barrel is destroyed after a step and leaves the subject's health at
        // 100. A later dart hitting the subject takes 10.
        Scenes.Enter(dart, GameObject.Find("Barrel"));
        Host.Step();
        Assert.Null(GameObject.Find("SmallDart(Clone)"));
        Assert.Equal(100, health.currentHealth);
        Host.Run(0.5f);
        Scenes.Enter(GameObject.Find("SmallDart(Clone)"), Subject);
        Assert.Equal(90, health.currentHealth);

        // Leaving the range puts the arm away and switches the animator to following within 0.1
        // seconds.
        Scenes.Leave(enemy.gameObject, Subject);
        Host.Run(0.1f);
        Assert.False(enemy.arm.activeSelf);
        Assert.True(enemy.GetComponent<Animator>().GetBool("isFollowing"));
    }

    [Fact]
    public void BigDartComesFromGenderTwoAndNobodyShootsAtACrouch()
    {
        Enter(2);
        Scenes.Enter(GameObject.Find("Ground"), Child("Subject", "WalkCollider"));
        // The WalkCollider first touches the Ground, and only then is Crouch held for a step.
        Input.SetButton("Crouch", true);
        Host.Step();
        Scenes.Enter(Enemy(1).gameObject, Subject);
        // While the subject crouches, no dart appears within a second and enemy 1 only stands.
        // Once Crouch is released, enemy 2's BigDart takes 25, leaving 75.
        Host.Run(1);
        Assert.Null(GameObject.Find("SmallDart(Clone)"));
        Assert.True(Enemy(1).GetComponent<Animator>().GetBool("isStanding"));

        Input.SetButton("Crouch", false);
        Scenes.Enter(Enemy(2).gameObject, Subject);
        Host.Run(1);
        Scenes.Enter(GameObject.Find("BigDart(Clone)"), Subject);
        Assert.Equal(75, Subject.GetComponent<SubjectHealth>().currentHealth);
    }

    [Fact]
    public void EnemyPatrolsBetweenItsBounds()
    {
        Enter(2);
        var enemy = Enemy(1);
        var animator = enemy.GetComponent<Animator>();
        // Waits in half-second steps, up to 50 seconds in all, for the patrol to begin.
        for (int i = 0; i < 100 && !animator.GetBool("isPatrolling"); i++) Host.Run(0.5f);
        Assert.True(animator.GetBool("isPatrolling"));
        float x = enemy.transform.position.x;
        Host.Run(0.2f);
        // 0.2 seconds of patrol moves the enemy 1 unit, a speed of 5 per second.
        Assert.Equal(x + 1, enemy.transform.position.x, 0.01f);

        // Moving the enemy to x 61 and stepping checks the turn. Its x scale becomes -1, and the
        // sprite at GetChild(0).GetChild(1) is drawn at order -2.
        enemy.transform.position = new Vector3(61, 0, 0);
        Host.Step();
        Assert.Equal(-1, enemy.transform.localScale.x);
        Assert.Equal(-2, enemy.transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void WoundsShowByHealthBandsAndDeathCountsTheKill()
    {
        Enter(2);
        var enemy = Enemy(1);
        Scenes.Enter(enemy.gameObject, Subject);
        Host.Run(0.5f);
        // Wounds appear by total damage. After 25 there is only Wound 1, after 55 Wound 2 and
        // after 85 Wound 3 with blood. A fourth hit of 30 (115 in all) kills the enemy.
        enemy.TakeDamage(25);
        var wound = GameObject.Find("Wound 1");
        Assert.Equal(2, wound.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Null(GameObject.Find("Wound 2"));
        enemy.TakeDamage(30);
        Assert.NotNull(GameObject.Find("Wound 2"));
        enemy.TakeDamage(30);
        Assert.NotNull(GameObject.Find("Wound 3"));
        Assert.True(enemy.transform.Find("Blood").GetComponent<ParticleSystem>().isPlaying);

        enemy.TakeDamage(30);
        Assert.True(enemy.GetComponent<Animator>().GetBool("die"));
        Assert.True(enemy.GetComponents<AudioSource>()[0].isPlaying);
        // At death underAttack falls back to 0 and one kill is counted. Removing the body 5.1
        // seconds later raises the count to 2.
        Assert.Equal((0, 1), (LevelMan.underAttack, Game.enemiesKilled));
        // Calling Fall on a dead enemy leaves the fall flag unset.
        enemy.Fall();
        Assert.False(enemy.GetComponent<Animator>().GetBool("fall"));
        Host.Run(5.1f);
        Assert.Null(GameObject.Find("Enemy 1"));
        Assert.Equal(2, Game.enemiesKilled);
    }

    [Fact]
    public void DamageBeforeAnyShotSendsTheEnemyAfterTheSubject()
    {
        Enter(2);
        var enemy = Enemy(1);
        enemy.TakeDamage(20);
        Host.Step();
        Assert.True(enemy.GetComponent<Animator>().GetBool("isFollowing"));
        float x = enemy.transform.position.x;
        Host.Run(0.5f);
        // Following covers 7 units in 0.5 seconds, 14 per second, against the patrol's 5.
        Assert.Equal(x + 7, enemy.transform.position.x, 0.01f);
        // 20 and then 80 kills the enemy. underAttack is 0 even though no shot was fired. This
        // path counts only one kill after 5.1 seconds.
        enemy.TakeDamage(80);
        Assert.Equal(0, LevelMan.underAttack);
        Host.Run(5.1f);
        Assert.Equal(1, Game.enemiesKilled);
    }

    [Fact]
    public void CeilingCrushesAFallingEnemy()
    {
        Enter(2);
        var enemy = Enemy(2);
        enemy.Fall();
        // Falling plays sound 1. The ceiling hit swaps it for sound 4, sets hitCeiling and hides
        // the gun. The enemy is removed within 1.1 seconds with one kill counted.
        Assert.True(enemy.GetComponents<AudioSource>()[1].isPlaying);
        Scenes.Hit(GameObject.Find("Ceiling"), enemy.gameObject);
        var sounds = enemy.GetComponents<AudioSource>();
        Assert.False(sounds[1].isPlaying);
        Assert.True(sounds[4].isPlaying);
        Assert.True(enemy.GetComponent<Animator>().GetBool("hitCeiling"));
        Assert.False(enemy.transform.Find("Arm").Find("Gun").gameObject.activeSelf);
        Host.Run(1.1f);
        Assert.True(enemy == null);
        Assert.Equal(1, Game.enemiesKilled);
    }

    [Fact]
    public void SkyKillsWhateverLeavesTheLevel()
    {
        Enter(2);
        var sky = GameObject.Find("Sky");
        // Leaving the Sky trigger destroys enemy 1 through its hitbox, and the barrel too, after a
        // step, but only the enemy adds a kill. The subject leaving brings up DiedCanvas at once.
        Scenes.Leave(sky, Hitbox(1));
        Scenes.Leave(sky, GameObject.Find("Barrel"));
        Host.Step();
        Assert.Null(GameObject.Find("Enemy 1"));
        Assert.Null(GameObject.Find("Barrel"));
        Assert.Equal(1, Game.enemiesKilled);
        Scenes.Leave(sky, Subject);
        Assert.NotNull(GameObject.Find("DiedCanvas"));
    }
}

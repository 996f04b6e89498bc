/*
 * Checks the player character in scene 2, and in scene 3 for its entry jump, by setting input axes
 * and buttons, running frames and reading back position, physics, child objects, materials and
 * health. Ground contact is simulated by making the Ground object enter or leave the WalkCollider
 * child.
 */
using UnityEngine;
using Xunit;

public class SubjectTests : Play
{
    SubjectControls Controls => Subject.GetComponent<SubjectControls>();
    SubjectHealth Health => Subject.GetComponent<SubjectHealth>();

    void Land() => Scenes.Enter(GameObject.Find("Ground"), Child("Subject", "WalkCollider"));

    /// <summary>
    /// Holds the given buttons and the horizontal axis for one second, releases them with one more
    /// frame, and returns how far the subject moved along x.
    /// </summary>
    float WalkASecond(params string[] held)
    {
        foreach (var button in held) Input.SetButton(button, true);
        float x = Subject.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        Host.Run(1);
        Input.SetAxis("Horizontal", 0);
        foreach (var button in held) Input.SetButton(button, false);
        Host.Step();
        return Subject.transform.position.x - x;
    }

    [Fact]
    public void SubjectSprintsWalksCrouchesAndTurns()
    {
        Enter(2);
        // Sprint is the default: 15 units in that second, against 5 with "Walk" held and 2 with
        // "Crouch" held, each within 0.01.
        Assert.Equal(15, WalkASecond(), 0.01f);
        Assert.Equal(5, WalkASecond("Walk"), 0.01f);
        Assert.Equal(2, WalkASecond("Crouch"), 0.01f);

        Input.SetAxis("Horizontal", -1);
        Host.Step();
        Assert.False(Controls.facingRight);
        Assert.Equal(-1, Subject.transform.localScale.x);
    }

    [Fact]
    public void SubjectJumpsSpinsAndLands()
    {
        Enter(2);
        Land();
        // In the air the Blob child replaces Body, the circle collider shrinks from 2.3 to 1.8, an
        // upward force of 6000 is applied and the subject rotates; landing reverses all of these.
        Press("Jump");
        Assert.True(Controls.inAir);
        Assert.True(Child("Subject", "Blob").activeSelf);
        Assert.False(Child("Subject", "Body").activeSelf);
        Assert.Equal(1.8f, Subject.GetComponent<CircleCollider2D>().radius);
        Assert.Equal(new Vector2(0, 6000), Subject.GetComponent<Rigidbody2D>().totalForce);
        Assert.NotEqual(0, Subject.transform.localEulerAngles.z);

        Land();
        Assert.False(Controls.inAir);
        Assert.True(Child("Subject", "Body").activeSelf);
        Assert.Equal(2.3f, Subject.GetComponent<CircleCollider2D>().radius);
        Assert.Equal(0, Subject.transform.localEulerAngles.z);

        // Losing ground contact alone puts the subject back in the air, without a jump.
        Scenes.Leave(GameObject.Find("Ground"), Child("Subject", "WalkCollider"));
        Assert.True(Controls.inAir);
    }

    [Fact]
    public void CrouchingUnseenTurnsSeeThroughAndHeals()
    {
        Enter(2);
        var body = Child("Subject", "Body").GetComponent<Renderer>().material;
        var tip = GameObject.Find("Tip").GetComponent<Renderer>().material;
        // 20 damage leaves 80; about a second of crouching halves the body and tip alpha and heals
        // 5 to 85, and standing restores full alpha.
        Health.TakeDamage(20);
        Input.SetButton("Crouch", true);
        Host.Run(1.05f);
        Assert.True(Controls.crouching);
        Assert.Equal((0.5f, 0.5f), (body.color.a, tip.color.a));
        Assert.Equal(85, Health.currentHealth);
        Input.SetButton("Crouch", false);
        Host.Step();
        Assert.False(Controls.crouching);
        Assert.Equal((1f, 1f), (body.color.a, tip.color.a));

        // With underAttack set, crouching neither fades the body nor heals, so health stays at 85.
        LevelMan.underAttack = 1;
        Input.SetButton("Crouch", true);
        Host.Run(1.05f);
        Assert.Equal(1f, body.color.a);
        Assert.Equal(85, Health.currentHealth);
    }

    [Fact]
    public void SubjectJumpsInThroughTheDoorOnLaterLevels()
    {
        // Scene 3 starts with the subject airborne and keys disabled; within half a second control
        // returns and a force of (2000, 5000) has been applied.
        Enter(3);
        Assert.True(Controls.inAir);
        Assert.False(Controls.keysEnabled);
        Host.Run(0.5f);
        Assert.True(Controls.keysEnabled);
        Assert.Equal(new Vector2(2000, 5000), Subject.GetComponent<Rigidbody2D>().totalForce);
    }

    [Fact]
    public void DamageFlashesAndDeathTellsTheLevelTwoSecondsLater()
    {
        Enter(2);
        var flash = Find<UnityEngine.UI.Image>("Damage");
        // 30 damage sets the slider to 70, starts the flash at alpha 0.1 and plays the head
        // animation; the flash fades below 0.01 a second later.
        Health.TakeDamage(30);
        Host.Step();
        Assert.Equal(70, Find<UnityEngine.UI.Slider>("Health").value);
        Assert.Equal(0.1f, flash.color.a);
        Assert.True(Find<Animation>("Head").isPlaying);
        Host.Run(1);
        Assert.True(flash.color.a < 0.01f);

        // The further 70 damage, 100 in all, disables the keys at once, and DiedCanvas appears
        // between 1.9 and 2.1 seconds later.
        Health.TakeDamage(70);
        Assert.False(Controls.keysEnabled);
        Assert.True(Subject.GetComponent<AudioSource>().isPlaying);
        Assert.True(Subject.GetComponent<Animator>().GetBool("Die"));
        Host.Run(1.9f);
        Assert.Null(GameObject.Find("DiedCanvas"));
        Host.Run(0.2f);
        Assert.NotNull(GameObject.Find("DiedCanvas"));
    }

    [Fact]
    public void TailSwingsOnTheGroundAndGlowsInTheAir()
    {
        Enter(2);
        Land();
        // On the ground the melee button enables TailAttack, locks the keys and sets the animator
        // flag; the tail hitting Enemy 1's hitbox leaves it at 80 health.
        Press("Melee Attack");
        var tail = Child("Subject", "TailAttack");
        Assert.True(tail.activeSelf);
        Assert.False(GameObject.Find("Tail") != null);
        Assert.True(Subject.GetComponent<Animator>().GetBool("tailAttack"));
        Assert.False(Controls.keysEnabled);
        var enemy = Find<EnemyAI>("Enemy 1");
        Scenes.Enter(tail, enemy.transform.Find("Hitbox").gameObject);
        Assert.Equal(80, enemy.currentHealth);
        Assert.True(tail.GetComponents<AudioSource>()[1].isPlaying);
        Host.Run(0.5f);
        Assert.False(tail.activeSelf);
        Assert.True(Controls.keysEnabled);

        // In the air the same button shows Glow instead of the tail, gone again after half a
        // second.
        Press("Jump");
        Press("Melee Attack");
        Assert.True(GameObject.Find("Glow") != null);
        Assert.False(tail.activeSelf);
        Host.Run(0.5f);
        Assert.True(GameObject.Find("Glow") == null);
    }

    [Fact]
    public void GPAttackFollowsTheMouseAndDropsTheEnemiesInside()
    {
        Enter(2);
        Host.Run(1);
        Input.SetButton("GP Attack", true);
        // The mouse x is 960 plus 50 times 54, and the field is expected at world x 50 within 0.5,
        // with y at 9.23 and time scaled to 0.2 while the button is held.
        Input.mousePosition = new Vector3(960 + 50 * 54, 0, 0);
        Host.Run(0.1f);
        var field = GameObject.Find("GPField");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(50, field.transform.position.x, 0.5f);
        Assert.Equal(9.23f, field.transform.position.y);
        var enemy = GameObject.Find("Enemy 1");
        Scenes.Enter(field, enemy.transform.Find("Hitbox").gameObject);
        // Releasing removes the field; only the enemy whose hitbox entered it gets gravity 5 and
        // the fall flag, Enemy 2 keeps 1, the GP count drops to 0 and time scale returns to 1.
        Input.SetButton("GP Attack", false);
        Host.Step();
        Assert.Null(GameObject.Find("GPField"));
        Assert.Equal(5, enemy.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(enemy.GetComponent<Animator>().GetBool("fall"));
        Assert.Equal(1, GameObject.Find("Enemy 2").GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal((0, 1f), (LevelMan.currentGP, Time.timeScale));
        Assert.False(Find<Animator>("GP 1").GetBool("One"));

        // With the count at 0, a fresh press shows no field.
        Press("GP Attack");
        Assert.Null(GameObject.Find("GPField"));
    }

    [Fact]
    public void GPAttackFollowsTheStickAndNotInTheAir()
    {
        Input.SetJoystickNames("Pad");
        Enter(2);
        Land();
        // With a named joystick, holding GP Attack while airborne creates no field; once landed,
        // one second of "GP Move" at 1 carries the field to x 20.
        Press("Jump");
        Input.SetButton("GP Attack", true);
        Host.Step();
        Assert.Null(GameObject.Find("GPField"));

        Land();
        Host.Step();
        Input.SetAxis("GP Move", 1);
        Host.Run(1);
        Assert.Equal(20, GameObject.Find("GPField").transform.position.x, 0.5f);
    }

    [Fact]
    public void BarrelsAddGPUpToThree()
    {
        Enter(2);
        var barrel = GameObject.Find("Barrel");
        // Three entries of the same barrel raise the count to 3 and remove the barrel after a
        // frame.
        for (int i = 0; i < 3; i++) Scenes.Enter(barrel, Subject);
        Host.Step();
        Assert.Null(GameObject.Find("Barrel"));
        Assert.Equal(3, LevelMan.currentGP);
        Assert.True(Find<Animator>("GP 3").GetBool("Three"));
    }
}

/*
 * Checks scene 2's props by simulating trigger entries, exits and collisions from the subject, its
 * WalkCollider child or an enemy, then reading which objects exist, which particles and sounds
 * play and where the camera sits.
 */
using UnityEngine;
using Xunit;

public class SurroundingsTests : Play
{
    [Fact]
    public void RainFallsForAMinute()
    {
        Enter(2);
        var rain = GameObject.Find("Rain");
        Scenes.Enter(rain, Subject);
        Assert.NotNull(GameObject.Find("BackRain"));
        Assert.NotNull(GameObject.Find("FrontRain"));
        Assert.True(rain.GetComponent<AudioSource>().isPlaying);
        // Rain must still be there at 59.9 seconds and be gone, with its sound stopped, by 60.1.
        Host.Run(59.9f);
        Assert.NotNull(GameObject.Find("BackRain"));
        Host.Run(0.2f);
        Assert.Null(GameObject.Find("BackRain"));
        Assert.Null(GameObject.Find("FrontRain"));
        Assert.False(rain.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TreeRustlesItsLeavesForTheWalkingSubject()
    {
        Enter(2);
        var tree = GameObject.Find("Tree");
        // The subject's own entry starts no leaves; only the WalkCollider child does, placing them
        // at the subject's position, and its leaving stops them.
        Scenes.Enter(tree, Subject);
        Assert.Null(GameObject.Find("Leaves"));
        Subject.transform.position = new Vector3(30, 0, 0);
        var walker = Child("Subject", "WalkCollider");
        Scenes.Enter(tree, walker);
        var leaves = GameObject.Find("Leaves").GetComponent<ParticleSystem>();
        Assert.Equal(new Vector3(30, 0, 0), leaves.transform.position);
        Assert.True(leaves.isPlaying);
        Assert.True(tree.GetComponent<AudioSource>().isPlaying);
        Scenes.Leave(tree, walker);
        Assert.False(leaves.isPlaying);
    }

    [Fact]
    public void RockBreaksUnderTheSubjectAndGlassUnderAnEnemy()
    {
        Enter(2);
        var rock = GameObject.Find("Rock");
        var glass = GameObject.Find("GlassRoof");
        Scenes.Hit(rock, GameObject.Find("Enemy 1"));
        Scenes.Hit(glass, Subject);
        Host.Step();
        // Destroyed Unity objects compare as false, so this checks both survived hits from the
        // wrong source: the rock breaks only under the subject, the glass only under an enemy
        // hitbox.
        Assert.True(rock && glass);

        Scenes.Hit(rock, Subject);
        Scenes.Hit(glass, Child("Enemy 1", "Hitbox"));
        Host.Step();
        Assert.False(rock || glass);
        Assert.NotNull(GameObject.Find("Pieces"));
        Assert.NotNull(GameObject.Find("ShatteredGlass"));
    }

    [Fact]
    public void CameraFollowsWithinItsBoundsWithParallax()
    {
        Enter(2);
        var camera = Camera.main.transform;
        var background = GameObject.Find("Background").transform;
        var texture = GameObject.Find("TotalBackground").GetComponent<Renderer>().material;
        Host.Run(1);
        Subject.transform.position = new Vector3(60, 0, 0);
        float before = camera.position.x, behind = background.position.x;
        Host.Step();
        float moved = camera.position.x - before;
        Assert.True(moved > 0);
        // The background moves a fifth of the camera's step, so a camera move of 1 shifts it by
        // 0.2, and the texture offset goes negative.
        Assert.Equal(behind + moved / 5, background.position.x, 0.01f);
        Assert.True(texture.mainTextureOffset.x < 0);
        Host.Run(3);
        Assert.Equal(60, camera.position.x, 0.5f);

        Subject.transform.position = new Vector3(500, 0, 0);
        Host.Run(3);
        // The camera follows x to 60 but stops at 180 for a target at 500 and at 0 for one at -50.
        Assert.Equal(180, camera.position.x, 0.5f);
        Subject.transform.position = new Vector3(-50, 0, 0);
        Host.Run(3);
        Assert.Equal(0, camera.position.x, 0.5f);
    }
}

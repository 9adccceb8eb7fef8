/*
 * Checks the level's trigger scripts in GamePlay level 0, with the cut scene marked seen and the
 * objective closed, by sending enter and exit events between named objects and advancing time with
 * waits. Each test then reads visibility, physics flags or transforms of the affected objects, so
 * results depend on the commands having run in order.
 */
using System.Linq;
using Platformer;
using UnityEngine;
using Xunit;

public class LevelScriptTests : GameTest
{
    public LevelScriptTests()
    {
        Level();
    }

    /// <summary>
    /// Counts spawned fireballs by the "(Clone)" suffix Unity gives instantiated copies.
    /// </summary>
    static int FireBalls => Engine.Objects.Count(o => o.name == "FireBall(Clone)");

    [Fact]
    public void Enemies_show_but_dead_ones_stay_hidden()
    {
        // Marking the second enemy dead before the trigger shows the trigger skips dead enemies;
        // Enemies2 is expected hidden as well.
        Obj("Enemy2").GetComponent<CharacterMotor>().IsAlive = false;
        Play("enter OnEnemies Player");
        Assert.Equal(new[] { true, false, false }, Shown("Enemy1", "Enemy2", "Enemies2"));
    }

    [Fact]
    public void Fireballs_come_only_while_the_player_is_inside_and_are_destroyed()
    {
        // Without the player inside nothing spawns in 3 seconds; 3.1 seconds inside gives two to
        // four, a range that absorbs frame timing.
        Play("wait 3");
        Assert.Equal(0, FireBalls);
        Play("enter FireBallsCreator Player", "wait 3.1");
        Assert.InRange(FireBalls, 2, 4);
        Play("exit FireBallsCreator Player");
        // After exit the count must hold steady through 4 more seconds.
        int count = FireBalls;
        Play("wait 4");
        Assert.Equal(count, FireBalls);
        // A fireball entering the destroyer is frozen at once and removed between 0.4 and 0.6
        // seconds later.
        Play("enter DestroyObjects FireBall(Clone)");
        Assert.True(Obj("FireBall(Clone)").GetComponent<Rigidbody>().isKinematic);
        Play("wait 0.4");
        Assert.Equal(count, FireBalls);
        Play("wait 0.2");
        Assert.Equal(count - 1, FireBalls);
    }

    [Fact]
    public void Falling_objects_drop_when_the_player_enters()
    {
        Play("enter GravityOn Player");
        Rigidbody body = Obj("GravityOn").GetComponent<Rigidbody>();
        // The trigger object itself gets gravity and stops being kinematic.
        Assert.Equal((true, false), (body.useGravity, body.isKinematic));
        Play("enter GravityOnOther Player");
        Assert.True(Obj("Rock").GetComponent<Rigidbody>().useGravity);
        // The rock's collider stays on through 0.9 seconds and is off, and not a trigger, by 1.1.
        Play("wait 0.9");
        Assert.True(Obj("Rock").GetComponent<BoxCollider>().enabled);
        Play("wait 0.2");
        Assert.Equal((false, false), (Obj("Rock").GetComponent<BoxCollider>().enabled, Obj("Rock").GetComponent<BoxCollider>().isTrigger));
    }

    [Fact]
    public void Lights_follow_the_player_and_lights_off_darkens()
    {
        Play("enter LightOn Player");
        Assert.True(Shown("Lamp"));
        Play("exit LightOn Player");
        Assert.False(Shown("Lamp"));
        // LightsOff wins over a lamp just switched on by entering LightOn.
        Play("enter LightOn Player", "enter LightsOff Player");
        Assert.False(Shown("Lamp"));
    }

    [Fact]
    public void Chair_freezes_the_player_and_offers_the_sit_button()
    {
        Play("enter ChairHandler Player");
        Assert.True(Obj("Player").GetComponent<Rigidbody>().isKinematic);
        Assert.True(Shown("SitButton"));
    }

    [Fact]
    public void Wood_effect_shows_on_a_tree_for_a_moment()
    {
        Play("enter WoodParticles Tree");
        Assert.True(Shown("WoodEffect"));
        Play("wait 0.7");
        Assert.True(Shown("WoodEffect"));
        Play("wait 0.2");
        Assert.False(Shown("WoodEffect"));
    }

    [Fact]
    public void Rotator_turns_15_times_speed_degrees_a_second()
    {
        // Expects 30 degrees about y after one second, that is 15 times a speed of 2; components
        // are compared to two places to allow for frame timing.
        Quaternion expected = Obj("Rotator").transform.rotation * Quaternion.Euler(0, 30, 0);
        Play("wait 1");
        Quaternion turned = Obj("Rotator").transform.rotation;
        Assert.Equal(expected.y, turned.y, 2);
        Assert.Equal(expected.w, turned.w, 2);
    }

    [Fact]
    public void Flower_dragged_above_its_target_gives_way_to_the_next()
    {
        // Pressing at height 100 and moving to 250 drags the flower to (2, -0.5, 0) without
        // reaching its target; releasing at 450 does, showing NextFlower and destroying the
        // flower.
        Play("mouse 600 100 down", "mouse 600 250 move");
        Assert.Equal(new Vector3(2, -0.5f, 0), Obj("Flower").transform.position);
        Assert.False(Shown("NextFlower"));
        Play("mouse 600 450 move", "mouse 600 450 up");
        Assert.True(Shown("NextFlower"));
        Assert.Null(Obj("Flower"));
    }

    [Fact]
    public void Level_loader_spawns_the_stored_level_or_the_first()
    {
        // This test sets no Selected_level before the constructor's load, which spawns Level1;
        // storing 3 and reloading spawns Level3.
        Assert.NotNull(Obj("Level1(Clone)"));
        PlayerPrefs.SetInt("Selected_level", 3);
        Load("GamePlay");
        Assert.NotNull(Obj("Level3(Clone)"));
    }
}

/*
 * Plays each scenario through Runner commands and checks the outcome in the static Engine, in
 * GameManager.Instance and in the scene's objects. xUnit builds a new JobTests for every test, so
 * its Runner field restarts the game each time, and the assembly attribute keeps tests from
 * running side by side on that static state. Time passes only through commands: key runs two
 * frames, wait runs its seconds at 0.02 per frame, touches and clicks run one frame, and axis runs
 * none.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of shared/JOBS.md played through the start's command runner from a fresh start.
public class JobTests
{
    const string ToLevel = "click MenuManager.StartGame";
    static readonly string[] BothKeys = { "enter Player Key1", "key E", "enter Player Key2", "key E" };
    static readonly string[] ThroughTheGate = [.. BothKeys, "enter Player EndGate", "key E"];
    readonly Runner runner = new Runner();

    static GameManager Manager => GameManager.Instance;
    static GameObject[] Projectiles => GameObject.FindGameObjectsWithTag("Projectile");
    static GameObject[] Bubbles => GameObject.FindGameObjectsWithTag("SpeechBubble");

    void Play(params string[] commands)
    {
        foreach (var command in commands)
            runner.Execute(command);
    }

    // Finds inactive objects too.
    static GameObject Obj(string name) => Engine.scene.First(g => g.name == name);
    /// <summary>
    /// Unlike Obj, this sees only active objects still in the scene, so it tells whether a panel or
    /// screen is shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    static Vector3 At(string name) => Obj(name).transform.position;

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance,
            $"expected ({expected.x}, {expected.y}, {expected.z}), got ({actual.x}, {actual.y}, {actual.z})");

    [Fact]
    public void MenuSwapsPanelsStartsTheLevelWithCountsResetAndExits()
    {
        // The counts are set before starting, so the zero sum checked after the load shows that
        // the start clears them.
        Manager.collectibleCount = 3;
        Manager.keyCollectibleCount = 1;
        Play("click MenuManager.ControlPanel");
        Assert.False(Shown("MainMenu"));
        Assert.True(Shown("ControlPanel"));
        Play("click MenuManager.LeaveControlPanel", ToLevel);
        Assert.Equal(1, Engine.sceneIndex);
        Assert.Equal(0, Manager.collectibleCount + Manager.keyCollectibleCount);
        // A fresh Runner restarts the game in the menu, so the false return can only come from the
        // exit click.
        Assert.False(new Runner().Execute("click MenuManager.ExitGame"));
    }

    [Fact]
    public void MouseTurnsCameraAndOrientationAndPitchStopsAt75Degrees()
    {
        // The expected camera forward is cos 75 ≈ 0.26 along x and sin 75 ≈ 0.97 up, so the pitch
        // sits at 75 degrees while the orientation stays flat along +x.
        Play(ToLevel, "axis Mouse X 0.9", "wait 1", "axis Mouse X 0", "axis Mouse Y 10", "wait 1");
        float up = MathF.Sin(75 * MathF.PI / 180), flat = MathF.Cos(75 * MathF.PI / 180);
        Near(new Vector3(flat, up, 0), Obj("Main Camera").transform.forward);
        Near(new Vector3(1, 0, 0), Obj("Orientation").transform.forward);
        Play("axis Vertical 1", "wait 0.5");
        Near(At("Player"), At("Main Camera"));
        Near(At("Player"), At("Orientation"));
    }

    [Fact]
    public void MovePushesAlongOrientationAndFlatSpeedNeverPassesMoveSpeed()
    {
        Play(ToLevel, "axis Mouse X 0.9", "wait 1", "axis Mouse X 0", "axis Vertical 1");
        // 100 steps of 0.02 s cover 2 seconds; flat speed is checked every frame against 25, with
        // a small slack for rounding, and by the end nearly all of it points along +x.
        for (int i = 0; i < 100; i++)
        {
            Play("wait 0.02");
            var velocity = Obj("Player").GetComponent<Rigidbody>().linearVelocity;
            Assert.True(new Vector3(velocity.x, 0, velocity.z).magnitude <= 25.001f);
        }
        Assert.True(Obj("Player").GetComponent<Rigidbody>().linearVelocity.x > 24.9f);
    }

    [Fact]
    public void EscapePausesAndThePauseMenuResumesLeavesOrExits()
    {
        // At timeScale 0, Engine.Step skips FixedUpdate and body movement, so a second of forward
        // input while paused leaves the velocity under 1.
        Play(ToLevel, "key Escape", "axis Vertical 1", "wait 1");
        Assert.True(Shown("PauseScreen"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Obj("Player").GetComponent<Rigidbody>().linearVelocity.magnitude < 1);
        Play("click PauseMenu.ContinueGame", "wait 0.5");
        Assert.False(Shown("PauseScreen"));
        Assert.True(Obj("Player").GetComponent<Rigidbody>().linearVelocity.magnitude > 10);
        Play("key Escape", "click PauseMenu.BackToMain");
        Assert.Equal(0, Engine.sceneIndex);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Manager.gamePaused);
        Play(ToLevel, "key Escape");
        Assert.False(runner.Execute("click PauseMenu.ExitGame"));
    }

    [Fact]
    public void ETakesACollectibleOnlyInRange()
    {
        Play(ToLevel, "enter Player Collectible1");
        Assert.True(Shown("CollectText"));
        Play("leave Player Collectible1", "key E");
        Assert.False(Shown("CollectText"));
        Assert.Equal(0, Manager.collectibleCount);
        Play("enter Player Collectible1", "key E");
        Assert.Equal(1, Manager.collectibleCount);
        Assert.False(Shown("Collectible1"));
        Assert.False(Shown("CollectText"));
    }

    [Fact]
    public void ETakesAKeyInRange()
    {
        Play(ToLevel, "enter Player Key1", "key E");
        Assert.Equal(1, Manager.keyCollectibleCount);
        Assert.False(Shown("Key1"));
        Assert.False(Shown("KeyText"));
    }

    [Fact]
    public void GateNeedsBothKeysThenEEndsTheRun()
    {
        Play(ToLevel, "enter Player Key1", "key E", "enter Player EndGate", "key E");
        Assert.True(Shown("NeedKeyScreen"));
        Assert.Equal(1, Engine.sceneIndex);
        Play("leave Player EndGate");
        Assert.False(Shown("NeedKeyScreen"));
        // Once the second key is taken, entering shows LeaveScreen instead; leaving hides it, and
        // only E while inside loads scene 2.
        Play("enter Player Key2", "key E", "enter Player EndGate");
        Assert.True(Shown("LeaveScreen"));
        Play("leave Player EndGate");
        Assert.False(Shown("LeaveScreen"));
        Play("enter Player EndGate", "key E");
        Assert.Equal(2, Engine.sceneIndex);
    }

    [Fact]
    public void TouchingTheEnemyEndsTheRunCaught()
    {
        // hit sends OnCollisionEnter to both objects, each Collision naming the other, and that
        // alone must end the run and load scene 2.
        Play(ToLevel, "hit Player Enemy");
        Assert.True(Manager.gameOver);
        Assert.Equal(2, Engine.sceneIndex);
        Assert.False(runner.Execute("click EndScreen.ExitGame"));
    }

    /// <summary>
    /// Rows pair a newspaper index with the collectibles taken and the outcome: caught with 1 or 0
    /// collectibles gives Newspaper0 or Newspaper1, and escaping with 7 or 6 gives Newspaper2 or
    /// Newspaper3.
    /// </summary>
    [Theory]
    [InlineData(0, 1, true)]
    [InlineData(1, 0, true)]
    [InlineData(2, 7, false)]
    [InlineData(3, 6, false)]
    public void EndScreenShowsTheNewspaperOfTheOutcome(int newspaper, int collected, bool caught)
    {
        Play(ToLevel);
        for (int i = 1; i <= collected; i++)
            Play($"enter Player Collectible{i}", "key E");
        Play(caught ? new[] { "hit Player Enemy" } : ThroughTheGate);
        for (int i = 0; i < 4; i++)
            Assert.Equal(i == newspaper, Shown("Newspaper" + i));
        Play("click EndScreen.MainMenu");
        Assert.Equal(0, Engine.sceneIndex);
    }

    [Fact]
    public void EInRangeArmsTheWeapon()
    {
        Play(ToLevel, "enter Player WeaponPickup");
        Assert.True(Shown("WeaponText"));
        Play("key E");
        Assert.True(Shown("Weapon"));
        Assert.False(Shown("WeaponPickup"));
        Assert.False(Shown("WeaponText"));
        Assert.True(Obj("Weapon").GetComponent<WeaponScript>().isWeaponEquipped);
    }

    [Fact]
    public void ClickFiresOneProjectileAlongTheViewThenWaitsForTheCooldown()
    {
        // Without the weapon, Mouse0 fires nothing; after the pickup it still fires nothing while
        // paused.
        Play(ToLevel, "key Mouse0");
        Assert.Empty(Projectiles);
        Play("enter Player WeaponPickup", "key E", "key Escape", "key Mouse0");
        Assert.Empty(Projectiles);
        // Each key command takes two frames, 0.04 s, so the second click falls inside the 0.5 s
        // cooldown and only one projectile exists.
        Play("click PauseMenu.ContinueGame", "key Mouse0", "key Mouse0");
        var projectile = Assert.Single(Projectiles);
        // 7 units along the view, pushed up by the camera's up.
        Near(new Vector3(0, 2, 20), projectile.GetComponent<Rigidbody>().linearVelocity);
        Play("wait 0.5", "key Mouse0");
        Assert.Equal(2, Projectiles.Length);
    }

    [Fact]
    public void ProjectileGoesAfterFiveSecondsOrShrinksOnABubbleWithIt()
    {
        // 4.9 s after firing, the projectile still exists; 0.2 s more takes it past its
        // five-second life.
        Play(ToLevel, "enter Player WeaponPickup", "key E", "key Mouse0", "wait 4.9");
        Assert.Single(Projectiles);
        Play("wait 0.2", "enter Player Obstacle", "key Mouse0");
        // Runner's Find takes the first active object with each name, so these clone names pick
        // the new projectile and the bubble.
        Play("hit Projectile(Clone) SpeechBubble(Clone)", "wait 1");
        var projectile = Assert.Single(Projectiles);
        Near(At("SpeechBubble(Clone)"), projectile.transform.position);
        Near(Vector3.zero, projectile.GetComponent<Rigidbody>().linearVelocity);
        // After 1 s on the bubble, the projectile sits at the bubble's position, stopped, and both
        // have shrunk to about 0.7 while the bubble keeps x at 1; 1.1 s more removes both.
        Near(Vector3.one * 0.7f, projectile.transform.localScale, 0.02f);
        Near(new Vector3(1, 0.7f, 0.7f), Bubbles[0].transform.localScale, 0.02f);
        Play("wait 1.1");
        Assert.Empty(Projectiles);
        Assert.Empty(Bubbles);
    }

    [Fact]
    public void ObstacleSpawnsABubbleAlongTheViewOrHalfwayToANearerWall()
    {
        // At the start the view faces +z, so the new bubble lies 3 to 7 units straight ahead of
        // the camera, and the obstacle itself is gone.
        Play(ToLevel, "enter Player Obstacle");
        Assert.False(Shown("Obstacle"));
        var ahead = Bubbles.Single().transform.position - At("Main Camera");
        Assert.InRange(ahead.z, 3f, 7.01f);
        Assert.InRange(ahead.x, -0.01f, 0.01f);
        // Turned to face +x, the Wall's near face at x 2 is within reach, so the chain's bubble
        // lands halfway between the orientation and that face.
        Play("axis Mouse X 0.9", "wait 1", "axis Mouse X 0", "leave Player ObstacleChain");
        var orientation = At("Orientation");
        Near(new Vector3((orientation.x + 2) / 2, 1, orientation.z), Bubbles.Last().transform.position, 0.05f);
        Play("leave Player ObstacleChain");
        Assert.True(Shown("ObstacleChain"));
        Assert.Equal(3, Bubbles.Length);
    }

    [Fact]
    public void BubbleFacesThePlayerWaitsWhilePausedThenSendsTheEnemyToIt()
    {
        Play(ToLevel, "enter Player Obstacle", "wait 0.1");
        var bubble = Bubbles.Single().transform;
        // The bubble's right axis is the unit direction from the player's orientation to the
        // bubble, so the sum is near zero.
        Near(Vector3.zero, bubble.right + (At("Orientation") - bubble.position).normalized);
        // Timers count down by scaled time, which is zero while paused, so 6 s of pause leave the
        // bubble in place.
        Play("key Escape", "wait 6");
        Assert.Single(Bubbles);
        Play("click PauseMenu.ContinueGame", "wait 5");
        Assert.Empty(Bubbles);
        Near(bubble.position, Obj("Enemy").GetComponent<NavMeshAgent>().destination);
        Assert.True(Obj("Enemy").GetComponent<EnemyController>().searching);
    }

    [Fact]
    public void EnemyPatrolsInTurnChasesTheNearPlayerForSevenSecondsThenPatrolsAgain()
    {
        Play(ToLevel);
        var agent = Obj("Enemy").GetComponent<NavMeshAgent>();
        var enemy = Obj("Enemy").GetComponent<EnemyController>();
        // The enemy starts 5 units from Patrol1 and moves at 3.5 units per second, reaching it in
        // about 1.43 s, so by 1.6 s it heads for Patrol2.
        Near(At("Patrol1"), agent.destination);
        Play("wait 1.6");
        Near(At("Patrol2"), agent.destination);
        // The player stands still near the obstacle, so 9.5 s later the enemy is still searching
        // close to it; 8 s more and it has given up and is patrolling.
        Play("enter Player Obstacle", "wait 9.5");
        Assert.True(enemy.searching);
        Assert.True(Vector3.Distance(agent.destination, At("Player")) < 2);
        Play("wait 8");
        Assert.False(enemy.searching);
        Assert.Contains(agent.destination, new[] { At("Patrol1"), At("Patrol2"), At("Patrol3") });
    }

    [Fact]
    public void EnemyGivesUpAtOnceOnAFarPlayer()
    {
        // With the player moving away the whole time, the search is already over after the same
        // 9.5 s.
        Play(ToLevel, "enter Player Obstacle", "axis Vertical 1", "wait 9.5");
        var enemy = Obj("Enemy").GetComponent<EnemyController>();
        Assert.False(enemy.searching);
        Assert.Contains(Obj("Enemy").GetComponent<NavMeshAgent>().destination,
            new[] { At("Patrol1"), At("Patrol2"), At("Patrol3") });
    }

    [Fact]
    public void MenuGameManagerIsKeptAndASecondOneDestroysItself()
    {
        var kept = Manager;
        // Returning to the menu builds a second GameManager; the kept one must remain alone with
        // its count of 1, and a new start clears that count.
        Play(ToLevel, "enter Player Collectible1", "key E", "key Escape", "click PauseMenu.BackToMain");
        Assert.Equal(0, Engine.sceneIndex);
        Assert.Same(kept, Manager);
        Assert.Single(Engine.scene, g => g.name == "GameManager");
        Assert.Equal(1, Manager.collectibleCount);
        Play(ToLevel);
        Assert.Equal(0, Manager.collectibleCount);
    }

    [Fact]
    public void ANewRunAfterBeingCaughtStartsNotCaught()
    {
        Play(ToLevel, "hit Player Enemy", "click EndScreen.MainMenu", ToLevel);
        Play(ThroughTheGate);
        Assert.False(Manager.gameOver);
        Assert.True(Shown("Newspaper3"));
    }

    [Fact]
    public void WalkingOffTheGateLeavesEToOtherPlaces()
    {
        Play(ToLevel);
        Play(BothKeys);
        // After walking off the gate, E near Collectible1 takes the collectible and leaves the
        // level loaded.
        Play("enter Player EndGate", "leave Player EndGate", "enter Player Collectible1", "key E");
        Assert.Equal(1, Engine.sceneIndex);
        Assert.Equal(1, Manager.collectibleCount);
    }
}

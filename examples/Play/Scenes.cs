// The game's three scenes, built in code as Unity would load them, with their serialized fields set.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder only constructs objects, which join Engine.scene as they are made; Engine.Load runs
/// the builder with Awake held back and then wakes everything, so scripts can be wired in any
/// order.
/// </summary>
static class Scenes
{
    /// <summary>
    /// The position in this array is the scene number that Engine.Load and SceneManager.LoadScene
    /// take: 0 is the menu, 1 the level and 2 the end.
    /// </summary>
    internal static readonly Action[] All = { Menu, Level, End };

    static void Menu()
    {
        Add<GameManager>(Make("GameManager"));
        // ControlPanel starts inactive, so Runner refuses LeaveControlPanel until the menu shows
        // that panel.
        Add<MenuManager>(Make("Canvas"),
            ("MainMenuContainer", Make("MainMenu")),
            ("ControlPanelContainer", Make("ControlPanel", active: false)),
            ("startButton", Make("StartButton").AddComponent<Button>()),
            ("exitButton", Make("ExitButton").AddComponent<Button>()));
    }

    static void Level()
    {
        var player = Make("Player", 0, 1, 0, "Player");
        var orientation = Make("Orientation", 0, 1, 0);
        var camera = Make("Main Camera", 0, 1, 0, "MainCamera");
        var pauseScreen = Make("PauseScreen", active: false);
        // Height 2 makes the player's ray box span y 0 to 2 around its position at y 1.
        player.transform.localScale = new Vector3(1, 2, 1);
        Add<PlayerController>(player, ("orientation", orientation.transform), ("pauseScreen", pauseScreen));
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        Add<StickToPlayer>(orientation, ("cameraPos", player.transform));
        var view = camera.AddComponent<Camera>();
        Add<CamController>(camera, ("orientation", orientation.transform), ("sensX", 100f), ("sensY", 100f));
        Add<StickToPlayer>(camera, ("cameraPos", player.transform));

        // Clones made from a prefab copy its tag, which is how projectiles and bubbles are found
        // by tag.
        var projectile = Prefab("Projectile");
        projectile.AddComponent<ProjectileController>();
        projectile.AddComponent<Rigidbody>();
        projectile.AddComponent<ConstantForce>();
        projectile.AddComponent<BoxCollider>();
        var weapon = Make("Weapon", 0, 1, 0);
        var weaponScript = Add<WeaponScript>(weapon, ("projBubble", projectile), ("projSpawnPos", camera.transform),
            ("Camera", view), ("shootForce", 20f), ("upwardForce", 2f), ("timeBetweenShots", 0.5f));
        Add<PickUpWeapon>(Make("WeaponPickup", 0, 1, 5),
            ("playerWeapon", weapon), ("pickUpText", Make("WeaponText")), ("weaponScript", weaponScript));
        Add<PauseMenu>(Make("PauseMenu"), ("pauseScreen", pauseScreen));

        var patrol = new[] { Make("Patrol1", -10, 1, 15), Make("Patrol2", -15, 1, 10), Make("Patrol3", -10, 1, 5) };
        var enemy = Make("Enemy", -10, 1, 10, "Enemy");
        Add<EnemyController>(enemy, ("moveTarget", patrol.Select(p => p.transform).ToArray()));
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<BoxCollider>();

        var collectText = Make("CollectText");
        // Seven collectibles stand in a row at x = 2i - 8, from -6 to 6, all at z 12, and they
        // share one text object.
        for (int i = 1; i <= 7; i++)
            Add<Collectibles>(Make("Collectible" + i, 2 * i - 8, 1, 12), ("pickUpText", collectText));
        var keyText = Make("KeyText");
        Add<KeyCollectible>(Make("Key1", 6, 1, 15), ("pickUpText", keyText));
        Add<KeyCollectible>(Make("Key2", -6, 1, 18), ("pickUpText", keyText));
        Add<EndGate>(Make("EndGate", 0, 1, 22),
            ("leaveScreen", Make("LeaveScreen", active: false)), ("needKeyScreen", Make("NeedKeyScreen", active: false)));

        var bubble = Prefab("SpeechBubble");
        bubble.AddComponent<SpeechBubbleController>();
        bubble.AddComponent<BoxCollider>();
        Add<Obstacles>(Make("Obstacle", 0, 1, 3), ("speechBubble", bubble));
        Add<ObstaclesChain>(Make("ObstacleChain", 0, 1, -3), ("speechBubble", bubble));
        // Less than 3 units to the player's right: looking at it, a bubble spawns halfway there.
        var wall = Make("Wall", 2.5f, 1, 0);
        // This box spans x 2 to 3, so a ray from the camera at the origin looking along +x enters
        // it at distance 2.
        wall.transform.localScale = new Vector3(1, 4, 4);
        wall.AddComponent<BoxCollider>();
    }

    static void End()
    {
        Add<EndScreen>(Make("EndScreen"),
            ("newsPapers", Enumerable.Range(0, 4).Select(i => Make("Newspaper" + i, active: false)).ToArray()));
    }

    /// <summary>
    /// Every object made here is active, Untagged and at the origin unless told otherwise.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var gameObject = new GameObject(name) { tag = tag, active = active };
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    // A prefab is kept out of the scene and tagged with its name.
    static GameObject Prefab(string name)
    {
        var gameObject = Make(name, tag: name);
        // Out of the scene it gets no Awake, Start or Update, and neither Find nor a tag search
        // sees it.
        gameObject.LeaveScene();
        return gameObject;
    }

    // Adds a script and sets its fields by name, private ones too, as scene loading does.
    static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, value);
        return component;
    }
}

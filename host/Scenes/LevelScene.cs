/*
 * Builds the world shared by classic levels and arcade scenes, and picks each classic level's
 * mechanic. Build looks the mechanic up by level number, asks World for the shared world with two
 * wall rows from level 9 on, then lets LevelPickups add the classic extras. World turns the
 * mechanic into three flags: two rows, a shape pair and random shapes. It builds the tutorial and
 * the player's shapes before the walls, because the walls are handed both, and it builds the
 * collision detector before the camera and music that are given it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The player mechanic a level's world is built for.
/// </summary>
public enum Mechanic { Lanes, Rows, Rotate, Change, RotatedRandom, Switch, Swap }

/// <summary>
/// The classic levels, Level1 to Level16. Walls stand in one row up to level 8 and in two from level 9
/// (CubeSpawner places cubes by the wall's row there); the hint is a swipe in 1 and 2, a swipe up in 9
/// and 10, a tap elsewhere (TutorialController); swap walls zoom out below level 9 (CameraController).
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// The table is indexed by level minus one, so only levels 1 to 16 exist; any other number
    /// throws.
    /// </summary>
    private static readonly Mechanic[] levels =
    {
        Mechanic.Lanes,         // 1
        Mechanic.Lanes,         // 2
        Mechanic.Rotate,        // 3
        Mechanic.Rotate,        // 4
        Mechanic.Change,        // 5
        Mechanic.RotatedRandom, // 6
        Mechanic.Switch,        // 7
        Mechanic.Swap,          // 8
        Mechanic.Rows,          // 9
        Mechanic.Rows,          // 10
        Mechanic.Rotate,        // 11
        Mechanic.Change,        // 12
        Mechanic.RotatedRandom, // 13
        Mechanic.Switch,        // 14
        Mechanic.Swap,          // 15
        Mechanic.RotatedRandom, // 16
    };

    public static void Build(int level)
    {
        // level > 8 turns on two rows, so levels 9 to 16 get six walls instead of three.
        var player = World(levels[level - 1], out var canvas, out var navigator, level > 8);
        LevelPickups.Build(player.transform, canvas, navigator);
    }

    /// <summary>
    /// The world every level and arcade scene shares: camera, ground and sky, player, walls, tutorial,
    /// music, pause and the canvas. Walls stand in two rows for Rows or when twoRows. Returns the player.
    /// </summary>
    public static GameObject World(Mechanic mechanic, out Transform canvas, out MainNavigator navigator, bool twoRows = false)
    {
        // Rows always forces two rows, whatever the caller passed.
        twoRows |= mechanic == Mechanic.Rows;
        bool pair = mechanic == Mechanic.Switch || mechanic == Mechanic.Swap;
        bool random = mechanic == Mechanic.Change || mechanic == Mechanic.RotatedRandom;
        navigator = Navigator();
        Customization();
        canvas = Ui("Canvas", null, typeof(DeviceOrientationController)).transform;
        var tutorial = Tutorial(canvas);

        var player = Make("Player", null, typeof(PlayerController), typeof(CollisionDetector), typeof(OriginReset));
        player.tag = "Player";
        var shapes = new List<Transform>();
        // Switch and Swap give the player a holder with two shapes. The holder sits 2.5 to the
        // right and the shapes 2.5 either side of it, so S0 is at the player's x and S1 is 5 to
        // the right. Every other mechanic makes the player itself the single shape.
        if (pair)
        {
            var holder = Make("Shapes", player.transform, typeof(PlayerRotator));
            holder.transform.localPosition = new Vector3(2.5f, 0, 0);
            holder.GetComponent<PlayerRotator>().Set("step", 180);
            shapes.Add(Shape(Make("S0", holder.transform), -2.5f));
            shapes.Add(Shape(Make("S1", holder.transform), 2.5f));
        }
        else
        {
            shapes.Add(Shape(player, 0));
        }
        if (mechanic == Mechanic.Rotate || mechanic == Mechanic.RotatedRandom)
            player.AddComponent<PlayerRotator>();
        if (random)
            player.AddComponent<PlayerShapeChanger>();
        player.AddComponent<PlayerSfx>().Set("isSwitch", mechanic == Mechanic.Switch).Set("isSwap", mechanic == Mechanic.Swap);
        // A shape pair gets two lanes; every other mechanic gets three.
        player.GetComponent<PlayerController>().Set("tutorial", tutorial).Set("lanes", pair ? 2 : 3);

        var obstacles = Make("Obstacles", null, typeof(ObstaclesVisibilityController), typeof(SpawnAnimation),
            mechanic == Mechanic.Swap ? typeof(ObstaclesSwapShuffler) : typeof(ObstaclesMainShuffler), typeof(ObstaclesController), typeof(ObstacleFitAnimation));
        obstacles.tag = "Obstacles";
        // The walls' parent starts 40 units along z.
        obstacles.transform.position = new Vector3(0, 0, 40);
        var material = Asset<Material>("Wall");
        var walls = new List<Transform>();
        // There are three walls, or six with two rows; each gets a generator type from
        // WallGenerator and one cube with the shared Wall material.
        for (int i = 0; i < (twoRows ? 6 : 3); i++)
        {
            var wall = Make("Wall" + i, obstacles.transform, WallGenerator(mechanic, i));
            Make("Cube", wall.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>().sharedMaterial = material;
            walls.Add(wall.transform);
            var generator = wall.GetComponent<ShapeGenerator>();
            // Only ObstacleGenerator walls are given player shapes. In Swap, wall i gets just
            // shapes[i], so Wall0 is given S0 and Wall1 is given S1; other mechanics give every
            // such wall all the shapes. ObstacleShapeGenerator walls also get the tutorial.
            if (generator is ObstacleGenerator)
                generator.Set("playerShapes", mechanic == Mechanic.Swap ? new List<Transform> { shapes[i] } : shapes);
            if (generator is ObstacleShapeGenerator)
                generator.Set("tutorial", tutorial);
            // With two rows, every wall also gets a clear-sight component for its mechanic, told
            // whether its generator is an ObstacleGenerator.
            if (twoRows)
                wall.AddComponent(mechanic == Mechanic.Swap ? typeof(SwapClearSight) : typeof(MainClearSight)).Set("isDynamicShape", generator is ObstacleGenerator);
        }
        // Change and RotatedRandom pair the first two walls so that each corrects against the
        // other, and the player's shape changer follows Wall0. World always makes at least three
        // walls, so both of these walls exist.
        if (random)
        {
            walls[0].gameObject.AddComponent<RandomObstacleShapeCorrector>().Set("otherRandomObstacle", walls[1]);
            walls[1].gameObject.AddComponent<RandomObstacleShapeCorrector>().Set("otherRandomObstacle", walls[0]);
            player.GetComponent<PlayerShapeChanger>().Set("obstacle", walls[0]);
        }
        obstacles.GetComponent<ObstaclesVisibilityController>().Set("player", player).Set("visibilityThreshold", 5);
        obstacles.GetComponent<IShuffler>().Set("obstacles", walls).Set("tutorial", tutorial);
        obstacles.GetComponent<ObstaclesController>().Set("player", player.transform);
        // The detector is given the first two walls in Swap and only Wall0 otherwise, together
        // with all the player shapes.
        var detector = player.GetComponent<CollisionDetector>().Set("obstacles", walls.GetRange(0, mechanic == Mechanic.Swap ? 2 : 1)).Set("shapes", shapes);
        obstacles.GetComponent<ObstacleFitAnimation>().Set("collisionDetector", detector);

        // The camera sits 3 up and 15 back; CameraController is told whether the player has a
        // shape pair.
        var camera = MainCamera(new Vector3(0, 3, -15), typeof(CameraController), typeof(WorldCurver), typeof(RippleEffect),
            typeof(RippleEffectToggle), typeof(LocationSkyboxController));
        camera.GetComponent<RippleEffect>().enabled = false;
        camera.GetComponent<CameraController>().Set("player", player.transform).Set("swapController", pair);
        camera.GetComponent<RippleEffectToggle>().Set("collisionDetector", detector);
        camera.GetComponent<LocationSkyboxController>().Set("concreteSkybox", Asset<Material>("Concrete Skybox")).Set("woodSkybox", Asset<Material>("Wood Skybox"));
        canvas.GetComponent<DeviceOrientationController>().Set("mainCamera", camera);
        var ground = Make("Ground", null, typeof(LocationGridController));
        Make("Grid", ground.transform, typeof(MeshRenderer));
        ground.GetComponent<LocationGridController>().Set("concreteMaterial", Asset<Material>("Concrete")).Set("woodMaterial", Asset<Material>("Wood"));
        Make("Music", null, typeof(MusicPlayer)).GetComponent<MusicPlayer>().Set("collisionDetector", detector);

        var collect = MakeText(canvas, "CollectTutorial", "Collect cubes to fill the bar");
        collect.enabled = false;
        collect.gameObject.AddComponent<CollectTutorial>();
        Pause(canvas, navigator);
        return player;
    }

    private static Type WallGenerator(Mechanic mechanic, int index)
    {
        // Wall0 gets the mechanic's own generator. Wall1 repeats it in Change and RotatedRandom
        // through a call with index 0, and is a plain ObstacleShapeGenerator in Swap; every other
        // wall is Simple. For Change, walls 0 and 1 are therefore random and walls 2 and up are
        // simple.
        if (index == 0)
            return mechanic switch
            {
                Mechanic.Rotate => typeof(ObstacleRotatedShapeGenerator),
                Mechanic.Change => typeof(ObstacleRandomShapeGenerator),
                Mechanic.RotatedRandom => typeof(ObstacleRotatedRandomShapeGenerator),
                _ => typeof(ObstacleShapeGenerator)
            };
        if (index == 1 && mechanic == Mechanic.Swap)
            return typeof(ObstacleShapeGenerator);
        if (index == 1 && (mechanic == Mechanic.Change || mechanic == Mechanic.RotatedRandom))
            return WallGenerator(mechanic, 0);
        return typeof(SimpleObstacleShapeGenerator);
    }

    /// <summary>
    /// Makes go a player shape at local x: its generator and one cube that the generator copies.
    /// </summary>
    private static Transform Shape(GameObject go, float x)
    {
        // The same call makes either the lone player shape at x 0 or one of the pair's children at
        // ±2.5 local.
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.AddComponent<PlayerShapeGenerator>();
        go.AddComponent<MaterialController>();
        Make("Cube", go.transform, typeof(MeshRenderer));
        return go.transform;
    }

    /// <summary>
    /// The hint: a hand that swipes or taps, with the swipe arrows and the tap circle, all hidden.
    /// </summary>
    private static TutorialController Tutorial(Transform canvas)
    {
        var tutorial = Ui("Tutorial", canvas, typeof(TutorialController)).GetComponent<TutorialController>();
        var holder = Ui("Hint", tutorial.transform);
        holder.SetActive(false);
        var hand = Ui("Hand", holder.transform, typeof(Image), typeof(CanvasGroup), typeof(PointerAnimation), typeof(ResizeAnimation));
        hand.GetComponent<ResizeAnimation>().Set("playOnAwake", false);
        // Hidden makes a disabled image under the hint. Both arrows and the circle come from it,
        // and the circle also gets a fade.
        GameObject Hidden(string name)
        {
            var go = Ui(name, holder.transform, typeof(Image));
            go.SetActive(false);
            return go;
        }
        tutorial.Set("pointerHolder", holder).Set("hand", hand).Set("horizontalArrow", Hidden("Swipe Arrow"))
            .Set("verticalArrow", Hidden("Swipe Up Arrow")).Set("circle", Hidden("Tap Circle").AddComponent<FadeAnimation>().gameObject);
        return tutorial;
    }

    /// <summary>
    /// The pause button and its panel: resume, restart and back to the select screen.
    /// </summary>
    private static void Pause(Transform canvas, MainNavigator navigator)
    {
        var panel = Ui("PausePanel", canvas, typeof(PanelAnimation));
        panel.SetActive(false);
        var pause = canvas.gameObject.AddComponent<PauseController>().Set("pausePanel", panel.GetComponent<PanelAnimation>());
        MakeButton(canvas, "Pause", null, pause.Pause);
        MakeButton(panel.transform, "Resume", null, pause.Resume);
        MakeButton(panel.transform, "Restart", null, navigator.RestartLevel);
        // The Menu target is chosen once, from the game mode at build time: arcade returns to the
        // arcade select, and any other mode returns to the level select.
        MakeButton(panel.transform, "Menu", null, DataHelper.GameMode == GameMode.Arcade ? navigator.GoToArcadeSelect : navigator.GoToLevelSelect);
    }
}

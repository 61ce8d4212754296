/*
 * Builds small scenes in code with SceneKit's Make and the Set helper, which assigns fields by
 * name, then advances EngineLoop frame by frame and feeds mouse input to check the game's rules.
 * It covers shapes fitting wall holes, wall generators and correctors, shufflers keeping walls in
 * distinct lanes, the origin reset past 1000, and swipe bounds. xUnit makes a fresh instance for
 * each test, so the fields fits, player and obstacles belong to one test at a time and are filled
 * while its scene is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static SceneKit;

/// <summary>The game's rules on small setups built in code.</summary>
public class RulesTests
{
    /// <summary>
    /// Holds one entry per detector event: true for Fit, false for Hit.
    /// </summary>
    private readonly List<bool> fits = new List<bool>();
    private Transform player, obstacles;

    /// <summary>Builds objects as a loaded scene: they wake once their fields are set.</summary>
    private static void Load(Action build)
    {
        // Resets the engine loop, registers build as the scene "Rules" and loads scene 0. Objects
        // made inside build therefore start only after the callback has set their fields.
        EngineLoop.Reset();
        SceneManager.Register("Rules", build);
        SceneManager.LoadScene(0);
    }

    private static void Step(int frames = 1)
    {
        for (var i = 0; i < frames; i++)
            EngineLoop.Step();
    }

    private static void Swipe(float dx, float dy)
    {
        // The button is pressed at (500, 500) for one frame, then released dx, dy away. The 20
        // frames after that let any move or turn finish. Swipe(0, 0) acts as a tap.
        Input.SetMousePosition(new Vector3(500, 500));
        Input.SetMouseButton(0, true);
        Step();
        Input.SetMousePosition(new Vector3(500 + dx, 500 + dy));
        Input.SetMouseButton(0, false);
        Step(20);
    }

    /// <summary>The cells of a 3x3 picture read from the top row, '#' for a cube.</summary>
    private static List<Vector2> Cells(string picture) =>
        Enumerable.Range(0, 9).Where(i => picture[i] == '#').Select(i => new Vector2(i % 3 - 1, 1 - i / 3)).ToList();

    private static GameObject Cube(Transform parent, Vector2 position = default)
    {
        // A cube is a child object with a MeshRenderer, and Fills and the generators work from
        // active children like these.
        var cube = Make("Cube", parent, typeof(MeshRenderer));
        cube.transform.localPosition = position;
        return cube;
    }

    /// <summary>Objects at x for "picture@x" specs: walls with holes on the cells, else shapes.</summary>
    private static List<Transform> Grids(Transform parent, string specs, bool wall) => specs.Split(' ').Select(spec =>
    {
        // Each spec is a nine-character picture, '@', then the x position, so Substring(10) is the
        // x. Picture characters map row by row from the top to x = i % 3 - 1 and y = 1 - i / 3.
        // The picture "......###", for example, fills the bottom row: (-1,-1), (0,-1) and (1,-1).
        var grid = Make(wall ? "Wall" : "Shape", parent).transform;
        grid.localPosition = new Vector3(float.Parse(spec.Substring(10)), 0, 0);
        // Walls use grid size 2, whose points Fills expects to number 25, and shapes use size 1.
        // On a wall a cube is active where the picture has no '#', which leaves the holes. On a
        // shape a cube is active only where it has '#'.
        foreach (var p in MyGrid.GetGridPoints(wall ? 2 : 1))
            Cube(grid, p).SetActive(Cells(spec).Contains(p) != wall);
        return grid;
    }).ToList();

    private static TutorialController Tutorial(bool tap = false)
    {
        // The tutorial is inactive, and only its isTapTutorial flag is set for the shufflers to
        // read.
        var go = Make("Tutorial", null);
        go.SetActive(false);
        return go.AddComponent<TutorialController>().Set("isTapTutorial", tap);
    }

    private Transform Obstacles(params Type[] components)
    {
        // The tag is set because objects under test look up the obstacles by tag.
        obstacles = Make("Obstacles", null, components).transform;
        obstacles.tag = "Obstacles";
        return obstacles;
    }

    /// <summary>True when the player's cubes are exactly the wall's holes.</summary>
    private bool Fills(Transform wall)
    {
        var solid = wall.GetActiveChildrenRoundedLocalPosition();
        var cells = player.GetActiveChildrenRoundedLocalPosition();
        // The wall's solid cubes and the player's cubes have to cover the 25 grid points together,
        // and the player's cubes must be exactly the points the wall leaves open.
        return solid.Count + cells.Count == 25 && MyGrid.GetGridPoints(2).Except(solid).ToHashSet().SetEquals(cells);
    }

    private void Detector(string walls, string shapes)
    {
        CollisionDetector detector = null;
        Load(() =>
        {
            // The controller is disabled so that the walls stay where Grids put them.
            Obstacles(typeof(ObstaclesController)).GetComponent<ObstaclesController>().enabled = false;
            player = Make("Player", null, typeof(CollisionDetector)).transform;
            detector = player.GetComponent<CollisionDetector>().Set("obstacles", Grids(obstacles, walls, true)).Set("shapes", Grids(player, shapes, false));
        });
        // The handlers are attached after Load because detector is only assigned inside the build
        // callback.
        detector.Fit += () => fits.Add(true);
        detector.Hit += () => fits.Add(false);
    }

    [Theory]
    [InlineData(".#.###.#.@0", ".#.###.#.@0", true)]
    [InlineData(".#.###.#.@0", ".#.###.#.@5", false)]
    [InlineData(".#.###.#.@0", ".#.##..##@0", false)]
    [InlineData(".#.###.#.@0", ".#.###...@0", false)]
    [InlineData(".#.###.#.@0", ".#.###.#.@0 .#.###.#.@5", true)]
    [InlineData(".#.###.#.@0", ".#.###...@0 .#.###.#.@5", false)]
    [InlineData(".#.###.#.@0 #........@5", ".#.###.#.@0 #........@5", true)]
    [InlineData(".#.###.#.@0 #........@5", ".#.###.#.@0 .#.......@5", false)]
    public void ShapesFitOnlyTheHolesOfTheirWall(string walls, string shapes, bool fit)
    {
        // In the data, a shape fits only at the same x with exactly the wall's hole cells. A shape
        // at another x, with a moved cell or with a cell left open makes a Hit. With two shapes,
        // the one at the wall's x decides.
        Detector(walls, shapes);
        Step();
        // One frame gives exactly one event.
        Assert.Equal(new[] { fit }, fits);
    }

    /// <summary>The player's shape, wall A and wall B: both random with correctors, or B solid.</summary>
    private (Transform, Transform) World(Type generator, bool random, bool rotator)
    {
        Transform a = null, b = null;
        Load(() =>
        {
            // The camera sits at the origin and the walls 40 units ahead.
            MainCamera(Vector3.zero);
            Obstacles(typeof(ObstaclesVisibilityController)).position = new Vector3(0, 0, 40);
            // The optional components come out as null entries and are filtered out before Make.
            var types = new[] { typeof(PlayerShapeGenerator), typeof(PlayerController), random ? typeof(PlayerShapeChanger) : null, rotator ? typeof(PlayerRotator) : null };
            player = Make("Player", null, types.Where(t => t != null).ToArray()).transform;
            Cube(player);
            a = Make("A", obstacles, generator).transform;
            // Wall B gets the same random generator as A in the random cases, otherwise the solid
            // simple generator.
            b = Make("B", obstacles, random ? generator : typeof(SimpleObstacleShapeGenerator)).transform;
            foreach (var (wall, other) in new[] { (a, b), (b, a) })
            {
                Cube(wall);
                // The null-conditional skips walls whose generator is not an ObstacleGenerator.
                wall.GetComponent<ObstacleGenerator>()?.Set("playerShapes", new List<Transform> { player });
                if (random)
                    wall.gameObject.AddComponent<RandomObstacleShapeCorrector>().Set("otherRandomObstacle", other);
            }
            if (random)
                player.GetComponent<PlayerShapeChanger>().Set("obstacle", a);
        });
        // No turn maps this shape onto itself. The walls are built on it.
        player.GetComponent<PlayerShapeGenerator>().SetShape(Cells("......###"));
        return (a, b);
    }

    [Theory]
    [InlineData(typeof(ObstacleShapeGenerator), false, false)]
    [InlineData(typeof(ObstacleRotatedShapeGenerator), false, true)]
    [InlineData(typeof(ObstacleRandomShapeGenerator), true, false)]
    [InlineData(typeof(ObstacleRotatedRandomShapeGenerator), true, true)]
    public void WallsLeaveTheHolesThatTheShapeFillsAfterTheInput(Type generator, bool random, bool rotator)
    {
        // Five runs are made because the random generators can produce a different wall each time.
        for (var run = 0; run < 5; run++)
        {
            var (a, b) = World(generator, random, rotator);
            // Two frames let the walls be generated from the player's shape.
            Step(2);
            // Only the plain wall fits before the tap that turns or changes the shape.
            Assert.Equal(!random && !rotator, Fills(a));
            // Taps turn or change the shape, and at most three may be needed before it fills A.
            for (var taps = 0; taps < 3 && !Fills(a); taps++)
                Swipe(0, 0);
            Assert.True(Fills(a));
            // The random walls differ and stack no cubes; a plain wall is solid.
            var solid = b.GetActiveChildrenRoundedLocalPosition();
            // A random wall must have no two cubes at one point. A solid wall must have all 25
            // distinct.
            Assert.Equal(random ? solid.Count : 25, solid.Distinct().Count());
            Assert.False(Fills(b));
        }
    }

    [Theory]
    [InlineData(typeof(ObstaclesMainShuffler), 3, false)]
    [InlineData(typeof(ObstaclesMainShuffler), 6, false)]
    [InlineData(typeof(ObstaclesMainShuffler), 6, true)]
    [InlineData(typeof(ObstaclesSwapShuffler), 3, false)]
    [InlineData(typeof(ObstaclesSwapShuffler), 6, false)]
    [InlineData(typeof(ObstaclesSwapShuffler), 6, true)]
    public void ShufflersPutWallsInDistinctLanes(Type type, int count, bool tapTutorial)
    {
        // This scene is built directly, without Load, so the shufflers are driven by calling
        // Shuffle.
        EngineLoop.Reset();
        Obstacles().position = new Vector3(0, 0, 40);
        var walls = Enumerable.Range(0, count).Select(i => Make("Wall", obstacles).transform).ToList();
        var shuffler = (IShuffler)obstacles.gameObject.AddComponent(type).Set("obstacles", walls).Set("tutorial", Tutorial(tapTutorial));
        // The lanes run along x at -5, 0 and 5 at z 40. Three walls use the single row y 0, and
        // six add the row y 5.
        var lanes = (from y in count == 3 ? new[] { 0f } : new[] { 0f, 5f } from x in new[] { -5f, 0f, 5f } select new Vector3(x, y, 40)).ToList();
        for (var i = 0; i < 20; i++)
        {
            shuffler.Shuffle();
            var at = walls.Select(w => w.position).ToList();
            // Intersect drops repeats, so the count equals count only when every wall stands on a
            // lane and no two share one.
            Assert.Equal(count, at.Intersect(lanes).Count());
            // The swap's second wall stands beside the first.
            if (type == typeof(ObstaclesSwapShuffler))
                Assert.Equal((5f, at[0].y), (Mathf.Abs(at[0].x - at[1].x), at[1].y));
        }
    }

    [Fact]
    public void OriginResetPast1000ShiftsWallsAndCollectiblesBack()
    {
        Transform collectible = null;
        Load(() =>
        {
            MainCamera(Vector3.zero);
            player = Make("Player", null, typeof(OriginReset)).transform;
            player.tag = "Player";
            // The player starts past 1000, which is what triggers the reset.
            player.position = new Vector3(0, 0, 1005);
            Obstacles(typeof(ObstaclesVisibilityController), typeof(ObstaclesMainShuffler), typeof(ObstaclesController)).position = new Vector3(0, 0, 2);
            var wall = Cube(obstacles).transform;
            obstacles.GetComponent<ObstaclesMainShuffler>().Set("obstacles", new List<Transform> { wall }).Set("tutorial", Tutorial());
            obstacles.GetComponent<ObstaclesController>().Set("player", player);
            collectible = Make("Collectible", null, typeof(CollectableSpawner)).transform;
            collectible.position = new Vector3(0, 0, 1020);
        });
        // Two frames let the scene start before the wall is moved.
        Step(2);
        // The wall falls behind the camera, which runs the player's reset check.
        obstacles.position = new Vector3(0, 0, -10);
        // Steps until the player is back at or below z 0, at most 30 frames.
        for (var i = 0; i < 30 && player.position.z > 0; i++)
            Step();
        // Everything moves back by the player's 1005: the player from 1005 to 0, the obstacles
        // from -10 to -1015 and the collectible from 1020 to 15.
        Assert.Equal(new[] { 0f, -1015f, 15f }, new[] { player.position.z, obstacles.position.z, collectible.position.z });
    }

    [Theory]
    [InlineData(3, 3, 5, 0)]
    [InlineData(2, 6, 0, 5)]
    public void SwipesMoveBetweenLanesAndRowsWithinBounds(int lanes, int walls, float right, float top)
    {
        // Three lanes with three walls allow x from -5 to 5 on a single row. Two lanes with six
        // walls allow x from -5 to 0 and a second row at y 5.
        Load(() =>
        {
            Obstacles();
            for (var i = 0; i < walls; i++)
                Make("Wall", obstacles);
            player = Make("Player", null, typeof(PlayerController)).transform;
            player.GetComponent<PlayerController>().Set("lanes", lanes);
        });
        Step();
        // Each direction is swiped three times, more than any bound allows, so the final position
        // is the clamped edge. With two lanes, for example, three right swipes stop at x 0.
        foreach (var (dx, dy, x, y) in new[] { (300, 0, right, 0f), (-300, 0, -5f, 0f), (0, 300, -5f, top), (0, -300, -5f, 0f) })
        {
            for (var i = 0; i < 3; i++)
                Swipe(dx, dy);
            Assert.Equal((x, y), (player.position.x, player.position.y));
        }
    }
}

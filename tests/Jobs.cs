// One short test a job, driven through the start's scenes and commands, then the rules that the
// jobs rest on. The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    /// <summary>
    /// Collects everything the game writes to the console, so each test can search it for messages
    /// such as "CLICK" or "BOOM!".
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public Jobs()
    {
        // Console output is redirected before the start runs, so any line the start prints lands
        // in the log too.
        Console.SetOut(log);
        Program.Start();
    }

    static string Scene { get { return Application.loadedLevelName; } }

    /// <summary>
    /// Commands go to Program.Command one at a time and in the given order. Later commands such as
    /// a look and then a hold depend on the earlier ones having run.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        // The short wait lets the newly loaded scene run a few frames before a test reads its
        // objects.
        Run("wait 0.05");
    }

    static Grid Board()
    {
        return (Grid) GameObject.Find("Grid").GetComponent(typeof(Grid));
    }

    // Loads the level with the first seed whose board has a tile that fits.
    static Tile Pick(Predicate<Tile> fits, string level = "level1")
    {
        // Seeds are tried from zero upward, so each test gets the same board on every run. The
        // loop only ends once some seed yields a fitting tile.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.seed = seed;
            Load(level);
            // Array.Find returns the first match in ID order. With a predicate that is always
            // true, this is tilesAll[0] of the board for seed 0.
            Tile tile = Array.Find(Grid.tilesAll, fits);
            if (tile != null)
                return tile;
        }
    }

    static void Look(Tile tile)
    {
        // The gaze point is half a unit above the tile's centre. For a tile at (2, 0, 3), the
        // command sent is "look 2 0.5 3".
        Run("look " + tile.transform.position.x + " 0.5 " + tile.transform.position.z);
    }

    static void Uncover(Tile tile)
    {
        Look(tile);
        // Holding for 0.1 after looking is what uncovers the gazed tile.
        Run("hold 0.1");
    }

    static void Win()
    {
        // Every tile without a mine is uncovered in tilesAll order, which is the uncovering a won
        // round needs.
        foreach (Tile tile in Grid.tilesAll)
            if (!tile.isMined)
                Uncover(tile);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // The check passes when the two points are less than 0.01 apart. For example, (1, 0, 2)
        // against (1, 0, 2.005) passes.
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void IntroLoadsTheMenuAfterTwoSeconds()
    {
        // The waits of 1.9 and then 0.2 fall on either side of the two-second mark.
        Run("wait 1.9");
        Assert.Equal("intro", Scene);
        Run("wait 0.2");
        Assert.Equal("newmenu", Scene);
    }

    [Fact]
    public void MenuGazeWithFire1StillHeldAfterASecondClicksThenLoadsLevel1()
    {
        // The item is gazed at for only 0.5 before the gaze moves away. The two-second wait that
        // follows shows that a short hold neither clicks nor loads a level.
        Run("wait 2.1", "look 0 1 5", "hold 0.5", "look 0 1 -5", "wait 2");
        Assert.Equal("newmenu", Scene);
        Assert.DoesNotContain("CLICK", log.ToString());
        // Holding for 1.1 on the item goes past one second, which produces the click. The scene
        // only changes a second later.
        Run("look 0 1 5", "hold 1.1");
        Assert.Contains("CLICK", log.ToString());
        Assert.Equal("newmenu", Scene);
        Run("wait 1");
        Assert.Equal("level1", Scene);
    }

    [Fact]
    public void EndMenuFire1OnTheItemLoadsLevel1TwoSecondsLater()
    {
        Load("end");
        // The flag is static and survives from earlier tests, so it is cleared before being
        // checked.
        Changer.selected = false;
        Run("look 0 1 -5", "hold 0.1", "wait 2.5");
        Assert.Equal("end", Scene);
        // Fire1 on the item first, after a hold elsewhere has done nothing. Waits of 1.8 and then
        // 0.2 fall on either side of the two-second load.
        Run("look 0 1 5", "hold 0.1", "wait 1.8");
        Assert.Equal("end", Scene);
        // The item has no Tile, so Changer stops before selecting.
        Assert.False(Changer.selected);
        Run("wait 0.2");
        Assert.Equal("level1", Scene);
    }

    [Fact]
    public void OnlyTheGazedItemIsHighlighted()
    {
        Tile gazed = Pick(tile => true);
        Look(gazed);
        Run("wait 0.05");
        Assert.Equal("Mobile/Unlit (Supports Lightmap)", gazed.renderer.material.shader.name);
        // The gazed tile is tilesAll[0], because the predicate always matches, so tile 1 serves as
        // an ungazed tile that keeps its own shader.
        Assert.Equal("Transparent/VertexLit", Grid.tilesAll[1].renderer.material.shader.name);
    }

    [Fact]
    public void BoardHasTenTilesInRowsOfFourAndThreeDistinctMines()
    {
        Pick(tile => true);
        Assert.Equal(10, Grid.tilesAll.Length);
        // Tiles lie in rows of four starting at z 1. ID 6 sits at (2, 0, 2), and ID 9 sits at (1,
        // 0, 3) in the last, two-tile row.
        for (int id = 0; id < 10; id++)
            Near(new Vector3(id % 4, 0, id / 4 + 1), Grid.tilesAll[id].transform.position);
        Assert.Equal(3, Array.FindAll(Grid.tilesAll, tile => tile.isMined).Length);
    }

    // Corners, edges, the inside and the partial last row: the neighbours are the tiles that touch.
    [Fact]
    public void NeighboursAreTheTouchingTilesAndCountTheirMines()
    {
        Pick(tile => true);
        foreach (Tile tile in Grid.tilesAll)
        {
            // Touching means within one unit on both x and z, which includes diagonals. A corner
            // tile such as ID 0 has three such tiles: IDs 1, 4 and 5.
            Tile[] touching = Array.FindAll(Grid.tilesAll, other => other != tile
                && Math.Abs(other.transform.position.x - tile.transform.position.x) <= 1
                && Math.Abs(other.transform.position.z - tile.transform.position.z) <= 1);
            // Both the count and each member are compared, so a neighbour list with a duplicate or
            // a stray tile fails.
            Assert.Equal(touching.Length, tile.adjacentTiles.length);
            foreach (Tile other in touching)
                Assert.True(tile.adjacentTiles.Contains(other), tile.ID + " misses " + other.ID);
            Assert.Equal(Array.FindAll(touching, other => other.isMined).Length, tile.adjacentMines);
        }
    }

    [Fact]
    public void NumberedTileTurnsIntoItsNumeral()
    {
        // A tile in the middle column, so that the gaze reaches the one behind once it is gone.
        Tile tile = Pick(candidate => !candidate.isMined && candidate.adjacentMines > 0 && candidate.ID % 4 == 1 && candidate.ID < 6);
        // The position is saved first, because the tile is destroyed once it is uncovered.
        Vector3 place = tile.transform.position;
        Uncover(tile);
        // A destroyed Unity object converts to false, and this is how the tile's removal is
        // detected.
        Assert.False(tile);
        // The predicate allows only IDs 1 and 5, so the tile behind is ID 5 or ID 9. Both exist on
        // a ten-tile board.
        Assert.True(Grid.tilesAll[tile.ID + 4]);
        // The numeral's prefab name is the mine count. Two adjacent mines, for example, spawn
        // "2(Clone)" in the tile's place.
        Near(place, GameObject.Find(tile.adjacentMines + "(Clone)").transform.position);
        Assert.Equal(1, Grid.tilesUncovered);
    }

    [Fact]
    public void BlankTileFadesOutOverASecondThenGoes()
    {
        Tile tile = Pick(candidate => !candidate.isMined && candidate.adjacentMines == 0);
        Uncover(tile);
        // At 0.4 into a one-second fade the alpha lies between its end values. The tile still
        // exists until the full second has passed.
        Run("wait 0.4");
        Assert.InRange(tile.renderer.material.color.a, 0.3f, 0.7f);
        Assert.True(tile);
        Run("wait 0.6");
        Assert.False(tile);
        Assert.Equal(1, Grid.tilesUncovered);
    }

    [Fact]
    public void MineExplodesAndTheRoundGoesBackToTheMenu()
    {
        Tile mine = Pick(tile => tile.isMined);
        Vector3 place = mine.transform.position;
        Uncover(mine);
        Assert.Contains("BOOM!", log.ToString());
        Near(place, GameObject.Find("Bomb(Clone)").transform.position);
        // The "Cubes" clone spawns at the player controller, while the "Bomb" clone marks the
        // mine's own place.
        Near(GameObject.Find("OVRPlayerController").transform.position, GameObject.Find("Cubes(Clone)").transform.position);
        Run("wait 1");
        Near(GameObject.FindWithTag("MainCamera").transform.position, GameObject.Find("Cube(Clone)").transform.position);
        // A lost round leaves the state at "inGame". The return to the menu comes only from the
        // later wait.
        Assert.Equal("inGame", Grid.state);
        Run("wait 7.1");
        Assert.Equal("newmenu", Scene);
    }

    [Fact]
    public void WonRoundClearsTheBoardAndGoesOnToTheNextLevel()
    {
        Pick(tile => true);
        Win();
        Assert.Equal("gameWon", Grid.state);
        Assert.NotNull(GameObject.Find("Done(Clone)"));
        // Exactly one cube spawns after a win, and it appears at x 1.5, z -1.
        Vector3 cube = Assert.Single(Engine.objects.FindAll(o => o.name == "Cube(Clone)")).transform.position;
        Assert.Equal(1.5f, cube.x);
        Assert.Equal(-1f, cube.z);
        Run("wait 0.5");
        Assert.InRange(((Renderer) GameObject.FindWithTag("Highlightable").GetComponent(typeof(Renderer))).material.color.a, 0.3f, 0.7f);
        Run("wait 0.5");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Highlightable"));
        // The total time after the win is 0.5 + 0.5 + 7.1 = 8.1, which is the same wait that takes
        // level4 to the end scene.
        Run("wait 7.1");
        Assert.Equal("level2", Scene);
    }

    [Fact]
    public void WonLevel4GoesToTheEnd()
    {
        Pick(tile => true, "level4");
        Win();
        Run("wait 8.1");
        Assert.Equal("end", Scene);
    }

    [Fact]
    public void NoWinOnceAMineHasGoneOff()
    {
        // A mine goes off first, and after that uncovering every safe tile must not win.
        Uncover(Pick(tile => tile.isMined));
        Run("wait 1");
        Win();
        Assert.Equal("inGame", Grid.state);
        Assert.Null(GameObject.Find("Done(Clone)"));
    }

    [Fact]
    public void ScenesFadeInAndToBlackWhileTheLevelChanges()
    {
        // This wait is just past the intro's two seconds, when the new scene's fade is still
        // almost opaque.
        Run("wait 2.05");
        GUITexture fade = (GUITexture) GameObject.Find("Fade").GetComponent(typeof(GUITexture));
        Assert.True(fade.enabled && fade.color.a > 0.9f);
        Run("wait 2.5");
        Assert.False(fade.enabled);
        Assert.Equal(0, fade.color.a);
        // Setting the static flag starts the fade to black, and by 2.5 later the alpha reaches at
        // least 0.95.
        FadeInOut.changeLevelFade = true;
        Run("wait 2.5");
        Assert.True(fade.enabled && fade.color.a >= 0.95f);
        ((FadeInOut) fade.GetComponent(typeof(FadeInOut))).EndScene();
        // EndScene loads the intro and clears the flag, so a later scene does not start already
        // fading.
        Run("wait 0.02");
        Assert.Equal("intro", Scene);
        Assert.False(FadeInOut.changeLevelFade);
    }

    [Fact]
    public void ParticlesStopAtStartAndPlayWhileEmissionIsOn()
    {
        // The flag is set before the load, which shows that the level's start turns emission off.
        Particles.enableEmission = true;
        Load("level1");
        Assert.False(Particles.enableEmission);
        GameObject bomb = (GameObject) UnityEngine.Object.Instantiate(Grid.tilesAll[0].Bomb);
        Run("wait 0.05");
        Assert.False(bomb.particleSystem.isPlaying);
        Particles.enableEmission = true;
        Run("wait 0.02");
        Assert.True(bomb.particleSystem.isPlaying);
    }

    [Fact]
    public void CubesMapsTheAtlasOnlyOnABuiltInCube()
    {
        Load("level1");
        GameObject cube = (GameObject) UnityEngine.Object.Instantiate(Board().cubesgood);
        // A primitive cube whose mesh is swapped for a four-UV mesh stands in for a non-built-in
        // cube, so the script should only log the warning for it.
        GameObject other = GameObject.CreatePrimitive(PrimitiveType.Cube);
        Mesh quad = new Mesh();
        quad.uv = new Vector2[4];
        ((MeshFilter) other.GetComponent(typeof(MeshFilter))).sharedMesh = quad;
        other.AddComponent(typeof(cubes));
        Run("wait 0.02");
        // Only the built-in cube's copy of the mesh is read, at one fixed UV entry.
        Vector2 corner = ((MeshFilter) cube.GetComponent(typeof(MeshFilter))).mesh.uv[21];
        Assert.Equal(1f, corner.x);
        Assert.Equal(0.666f, corner.y);
        Assert.Contains("Script needs to be attached to built-in cube", log.ToString());
    }

    [Fact]
    public void CubezSpawnsOneCubeAtItsPlace()
    {
        Load("level1");
        // The prefab is placed at (5, 0, 5), and exactly one cube must appear there.
        UnityEngine.Object.Instantiate(Grid.tilesAll[0].cubes, new Vector3(5, 0, 5), Quaternion.identity);
        Run("wait 0.02");
        Near(new Vector3(5, 0, 5), Assert.Single(Engine.objects.FindAll(o => o.name == "Cube(Clone)")).transform.position);
    }

    [Fact]
    public void AttackFliesAtTheCameraAndStopsOnIt()
    {
        Load("level1");
        // The cube starts level with the floor under the camera and then rises. It is at y 2 after
        // 0.2 and at y 4 after 1.2, where it stays.
        Transform cube = ((GameObject) UnityEngine.Object.Instantiate(Board().cubesgood, new Vector3(1.5f, 0, -1), Quaternion.identity)).transform;
        Run("wait 0.2");
        Near(new Vector3(1.5f, 2, -1), cube.position);
        Run("wait 1");
        Near(new Vector3(1.5f, 4, -1), cube.position);
    }

    [Fact]
    public void LookatFacesTheEgg()
    {
        Load("level1");
        GameObject.FindWithTag("egg").transform.position = new Vector3(-2, 5, 5);
        Run("wait 0.02");
        // The expected direction is a unit vector with no x part, pointing up and ahead.
        Near(new Vector3(0, 0.8f, 0.6f), GameObject.Find("Egg watcher").transform.forward);
    }

    [Fact]
    public void ParentFollowsTheHead()
    {
        Load("level1");
        Transform done = ((GameObject) UnityEngine.Object.Instantiate(Board().Done)).transform;
        // After the look, the object is parented to the main camera and follows its position.
        Run("wait 0.02", "look 2.5 4 -1");
        Assert.Equal(GameObject.FindWithTag("MainCamera").transform, done.parent);
        Near(new Vector3(2.5f, 0, 0.5f), done.position);
    }

    [Fact]
    public void UncoverTileExternalOnlyChangesTheState()
    {
        Tile tile = Pick(candidate => true);
        // The object count taken before the call shows that uncovering from outside spawns nothing
        // and adds nothing to the uncovered count.
        int objects = Engine.objects.Count;
        tile.UncoverTileExternal();
        Assert.Equal("uncovered", tile.state);
        Assert.Equal(0, Grid.tilesUncovered);
        Assert.Equal(objects, Engine.objects.Count);
    }
}

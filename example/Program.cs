// The start: does Unity's part for the scripts in src/. It builds the scenes of the build list
// (art is a blank placeholder), runs the frames, and takes the headset and Fire1 from typed commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Builds the first scene, then runs one command per input line until the input ends and
    /// ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Command(line);
    }

    // Registers the build list once, then loads build index 0.
    public static void Start()
    {
        if (Engine.scenes.Count == 0)
        {
            // Build indices follow the order added: intro is 0, newmenu 1, level1 to level4 are 2
            // to 5 and end is 6, so LoadLevel with a number counts in this order.
            Engine.scenes.Add(("intro", Intro));
            Engine.scenes.Add(("newmenu", () => Menu("Start", typeof(Changermenu))));
            for (int level = 1; level <= 4; level++)
                Engine.scenes.Add(("level" + level, Level));
            Engine.scenes.Add(("end", () => Menu("Again", typeof(Changer), typeof(Menustart))));
        }
        Engine.Load(0);
    }

    public static void Command(string line)
    {
        // The form is the first word plus the argument count, so "look 1 2 3" gives "look 3". An
        // argument that is not an invariant-culture float empties words, which ends the loop and
        // leaves the form empty, so the help text prints. numbers[i] holds the i-th argument, and
        // numbers[0] stays 0.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[words.Length];
        for (int i = 1; i < words.Length; i++)
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                words = new string[0];
        string form = words.Length == 0 ? "" : words[0] + " " + (words.Length - 1);
        if (form == "look 3")
        {
            // The headset turns the main camera to face the point.
            GameObject head = GameObject.FindWithTag("MainCamera");
            // Scenes built by Intro have no camera, so there look changes nothing.
            if (head != null)
                head.transform.rotation = Quaternion.LookRotation(new Vector3(numbers[1], numbers[2], numbers[3]) - head.transform.position);
        }
        else if (form == "hold 1")
        {
            // Each hold is a new press, even right after another.
            Engine.heldBefore.Remove("Fire1");
            Engine.held.Add("Fire1");
            // Fire1 stays held for the whole span, so GetButton is true in each of those frames
            // and GetButtonDown only in the first.
            Frames(numbers[1]);
            Engine.held.Remove("Fire1");
        }
        else if (form == "wait 1")
            Frames(numbers[1]);
        else if (form == "show 0")
        {
            foreach (GameObject o in Engine.objects)
                Console.WriteLine(o.name + " " + o.transform.position);
        }
        else
            Console.WriteLine("commands: look X Y Z | hold S | wait S | show");
        // This prints after every command, help included; a LoadLevel shows here only after a
        // frame has run.
        Console.WriteLine("scene: " + Application.loadedLevelName);
    }

    static void Frames(float seconds)
    {
        // Each second becomes 60 frames, rounded: 0.5 gives 30 frames, 0.005 rounds to 0 and runs
        // none, and a negative span runs none.
        for (int frame = (int) Math.Round(seconds * 60); frame > 0; frame--)
            Engine.Frame();
    }

    // Every scene fades in from black.
    static void Fade()
    {
        GameObject fade = new GameObject("Fade");
        ((GUITexture) fade.AddComponent(typeof(GUITexture))).color = Color.black;
        fade.AddComponent(typeof(FadeInOut));
    }

    /// <summary>
    /// The position is set before the components are added because adding a MonoBehaviour to a live
    /// object calls its Awake at once, and that Awake then sees the final position.
    /// </summary>
    static GameObject Make(GameObject shape, Vector3 position, params Type[] components)
    {
        shape.transform.position = position;
        foreach (Type component in components)
            shape.AddComponent(component);
        return shape;
    }

    static GameObject Prefab(GameObject shape, params Type[] components)
    {
        // The shape leaves the live list before Make adds components, so those get no Awake;
        // Instantiate wakes each copy instead.
        return Make(Engine.Prefab(shape), new Vector3(0, 0, 0), components);
    }

    static void Camera(Vector3 position, params Type[] scripts)
    {
        GameObject head = Make(new GameObject("Main Camera"), position, scripts);
        // The tag is set after the scripts are added, so none of their Awake calls can find this
        // camera by tag.
        head.tag = "MainCamera";
        head.AddComponent(typeof(AudioSource));
    }

    static void Intro()
    {
        Fade();
        Make(new GameObject("Loader"), new Vector3(0, 0, 0), typeof(loadmenu));
    }

    static void Menu(string item, params Type[] scripts)
    {
        Fade();
        Camera(new Vector3(0, 1, 0), scripts);
        // The cube is named after the menu item and sits 4 units ahead of the camera on +z, which
        // is the way the camera faces with its default rotation.
        Make(GameObject.CreatePrimitive(PrimitiveType.Cube), new Vector3(0, 1, 5), typeof(HighlightScript)).name = item;
    }

    // The camera is made before the board, so its Update runs before the tiles'.
    static void Level()
    {
        Fade();
        Camera(new Vector3(1.5f, 4, -1), typeof(Changer), typeof(CamCastScript));
        Make(new GameObject("OVRPlayerController"), new Vector3(1.5f, 0, -1));
        Make(new GameObject("Emission"), new Vector3(0, 0, 0), typeof(turnoff));
        Make(new GameObject("Egg"), new Vector3(1.5f, 1, 6)).tag = "egg";
        Make(new GameObject("Egg watcher"), new Vector3(-2, 1, 2), typeof(lookat));

        GameObject cube = Prefab(GameObject.CreatePrimitive(PrimitiveType.Cube), typeof(cubes), typeof(attack));
        GameObject tileShape = Prefab(GameObject.CreatePrimitive(PrimitiveType.Cube), typeof(Tile), typeof(HighlightScript), typeof(AudioSource));
        tileShape.name = "Tile";
        Tile tile = (Tile) tileShape.GetComponent(typeof(Tile));
        GameObject[] numerals = new GameObject[9];
        for (int count = 1; count <= 8; count++)
            numerals[count] = Prefab(new GameObject(count.ToString()));
        tile.One = numerals[1]; tile.Two = numerals[2]; tile.Three = numerals[3]; tile.Four = numerals[4];
        tile.Five = numerals[5]; tile.Six = numerals[6]; tile.Seven = numerals[7]; tile.Eight = numerals[8];
        // A lost round goes back to the menu, a won one on to the next level.
        tile.Bomb = Prefab(new GameObject("Bomb"), typeof(ParticleSystem), typeof(Particles), typeof(died));
        tile.cubes = Prefab(new GameObject("Cubes"), typeof(cubez));
        ((cubez) tile.cubes.GetComponent(typeof(cubez))).cube = cube;
        tile.BlankAudio = new AudioClip();

        // Grid's Awake runs inside AddComponent, before the fields below are set, so only its
        // Start and later calls see these values.
        Grid grid = (Grid) Make(new GameObject("Grid"), new Vector3(0, 0, 0), typeof(Grid)).GetComponent(typeof(Grid));
        grid.tilePrefab = tile;
        grid.numberOfTiles = 10;
        grid.numberOfMines = 3;
        grid.tilesPerRow = 4;
        grid.distanceBetweenTiles = 1;
        grid.Done = Prefab(new GameObject("Done"), typeof(died), typeof(parent));
        grid.cubesgood = cube;
    }
}

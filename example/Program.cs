// Starts the game, doing what Unity and its scene files would: scenes, objects, input and screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Command words of the current scene; NewScene clears it and each scene builder refills it, so
    /// a word left from an earlier scene throws KeyNotFoundException, which Command prints as an
    /// error line.
    /// </summary>
    static Dictionary<string, Action> buttons = new();
    static AudioClip[] songs = { new AudioClip { name = "Song1" }, new AudioClip { name = "Song2" } };
    /// <summary>
    /// One material shared by every room; Show prints its _Level value whenever a camera exists.
    /// </summary>
    static Material ghostMat = new Material();

    public static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Command(line));
    }

    public static string Start()
    {
        // Marking every object destroyed and zeroing the clock first lets Start run again, as each
        // test does, without objects of the last run turning up in FindObjectsOfType.
        PlayerLoop.Reset();
        GameManager.instance = null;
        // Array positions are layer numbers, so Make's layer 1 is Furniture and layer 2 is Wall.
        LayerMask.names = new[] { "Default", "Furniture", "Wall" };
        // Build index 0 is the menu, 1 to 5 are rooms and 6 is the credits.
        SceneManager.scenes = new Action[] { Menu, Room, Room, Room, Room, Room, Credits };
        SceneManager.LoadScene(0);
        // LoadScene only builds the objects; this frame runs their Awake and Start.
        PlayerLoop.Frame();
        return Show();
    }

    public static string Command(string line)
    {
        // An empty line leaves words empty, so words[0] throws and the catch reports it.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // Runs ceil(seconds × 64) frames of 1/64 s each: wait 1.5 runs 96 frames and wait 0.1
            // runs 7.
            if (words[0] == "wait")
                for (float t = 0; t < float.Parse(words[1]); t += Time.deltaTime)
                    PlayerLoop.Frame();
            else if (words[0] == "click" || words[0] == "drag")
            {
                // Coordinates come in x y pairs. The first pair's frame sees a press and later
                // pairs a held button, then the frame after the loop sees the release, so click
                // 406 300 takes two frames and a four-number drag takes three.
                for (int i = 1; i < words.Length; i += 2)
                {
                    Input.mousePosition = new Vector3(float.Parse(words[i]), float.Parse(words[i + 1]));
                    Input.SetMouseButton(true);
                    PlayerLoop.Frame();
                }
                Input.SetMouseButton(false);
                PlayerLoop.Frame();
            }
            else
            {
                buttons[words[0]]();
                PlayerLoop.Frame();
            }
            return Show();
        }
        catch (Exception e)
        {
            // MonoBehaviour.Call invokes game methods by reflection, which wraps their exceptions;
            // GetBaseException unwraps them to the exception actually thrown.
            return "error: " + e.GetBaseException().Message + " | " + Show();
        }
    }

    static string Show()
    {
        string line = $"scene {SceneManager.GetActiveScene().buildIndex} | song {GameManager.instance?.GetComponent<AudioSource>().clip.name}";
        Camera cam = Camera.main;
        // Only Room makes a camera, so the menu and credits print just the scene, song and popups.
        if (cam)
            line += $" | camera {cam.transform.position} {cam.GetComponent<Animator>().state} | ghosts {ghostMat.GetFloat("_Level"):0.00}"
                + $" | selected {Object.FindObjectOfType<FurnitureController>().selectedFurniture?.name}"
                + string.Concat(Object.FindObjectsOfType<Furniture>().Select(f => $" | {f.name} {f.transform.position}{(f.particles.activeSelf ? "*" : "")}"))
                + $" | buttons {(Object.FindObjectOfType<GeneralControls>().movementButtons[0].activeInHierarchy ? "shown" : "hidden")}";
        return line + string.Concat(Object.FindObjectsOfType<Popup>().Select(p => $" | {p.name} {p.transform.localScale.x:0.00}"));
    }

    static void Menu()
    {
        Popup[] popups = NewScene("Play", "Title");
        popups[0].animateOnStart = false;
        // Play is wired to animate when Title's onComplete fires; the tests expect Title to reach
        // full scale first.
        popups[1].onComplete.AddListener(popups[0].DoAnimate);
        buttons["play"] = () => GameManager.instance.StartGame();
    }

    static void Credits() => NewScene("Credits");

    static Popup[] NewScene(params string[] popups)
    {
        buttons.Clear();
        GameObject manager = Make("GameManager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<GameManager>().songs = songs;
        Popup[] made = popups.Select(name => new GameObject(name, typeof(RectTransform)).AddComponent<Popup>()).ToArray();
        foreach (Popup popup in made)
            popup.onComplete = new UnityEvent();
        return made;
    }

    static void Room()
    {
        NewScene();
        GameObject cam = Make("Camera", new Vector3(0, 20, 0));
        Camera camera = cam.AddComponent<Camera>();
        (camera.pixelWidth, camera.pixelHeight) = (800, 600);
        cam.AddComponent<CameraMovement>();
        cam.AddComponent<Animator>();
        // The wall is on layer 2 at x −6, one cell left of the sofa; the tests expect a left move
        // from x 0 to be refused.
        Make("Wall", new Vector3(-6, 0, 0), null, 2).AddComponent<BoxCollider>();
        GhostManager ghosts = Make("Ghosts").AddComponent<GhostManager>();
        ghosts.ghostMat = ghostMat;
        Transform sofa = Piece("Sofa", 0, ghosts.transform);
        Piece("Bed", 6, ghosts.transform);
        FurnitureController controller = Make("Controller").AddComponent<FurnitureController>();
        GeneralControls controls = Make("Controls").AddComponent<GeneralControls>();
        Transform panel = Make("Panel").transform;
        // Show checks only the forward button, which stands for all four because they share the
        // Panel parent.
        controls.movementButtons = new[]
        {
            Button("forward", panel, controller.MoveForward), Button("back", panel, controller.MoveBackwards),
            Button("left", panel, controller.MoveLeft), Button("right", panel, controller.MoveRight)
        };
        buttons["ghosts"] = controls.ToggleGhosts;
        buttons["reset"] = controls.ResetLevel;
        buttons["exit"] = controls.ExitGame;
        // LoadScene sets the active index before it calls this builder, so only room 1 gets the
        // tutorial.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            TutorialHouse tutorial = Make("Tutorial").AddComponent<TutorialHouse>();
            tutorial.startSelectedFurniture = sofa;
            tutorial.furnitureButtons = panel.gameObject;
        }
    }

    // A movement button does nothing while it or its panel is hidden.
    static GameObject Button(string command, Transform panel, Action click)
    {
        GameObject button = Make(command, parent: panel);
        buttons[command] = () =>
        {
            if (button.activeInHierarchy)
                click();
        };
        return button;
    }

    // A piece on layer Furniture, with hidden particles, and its ghost one cell forward.
    static Transform Piece(string name, float x, Transform ghosts)
    {
        // Layer 1 is Furniture; a size-1 BoxCollider gives a hit area of ±0.5 around x.
        GameObject piece = Make(name, new Vector3(x, 0), null, 1);
        piece.AddComponent<BoxCollider>();
        Furniture furniture = piece.AddComponent<Furniture>();
        furniture.particles = Make("Particles", parent: piece.transform);
        // Show marks a piece with * while its particles are active, and the tests read this as the
        // selected piece.
        furniture.particles.SetActive(false);
        furniture.boxCast = Make("BoxCast", parent: piece.transform).transform;
        // The ghost sits one cell ahead at z 6; Ghosts stays at the origin, so local and world
        // positions agree.
        GameObject ghost = Make(name + "Ghost", new Vector3(x, 0, 6), ghosts);
        // As a trigger it is what PlayerLoop tests for overlaps, and its FurniGhost receives
        // OnTriggerStay and OnTriggerExit with the touching collider.
        ghost.AddComponent<BoxCollider>().isTrigger = true;
        ghost.AddComponent<FurniGhost>().realFurnitureName = name;
        return piece.transform;
    }

    static GameObject Make(string name, Vector3 position = default, Transform parent = null, int layer = 0)
    {
        GameObject go = new GameObject(name) { layer = layer };
        (go.transform.parent, go.transform.localPosition) = (parent, position);
        return go;
    }
}

// The start: does the host's part for the game's scripts. It builds the objects that the game's
// scene would hold, runs the frames and turns typed commands into the player's touches, keys
// and button presses. The commands are in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the built scene and the lists that Show reads back: texts for the labels, shown for the
/// objects reported while active in the hierarchy, and menus, each an Animator paired with the bool
/// parameter that marks it open.
/// </summary>
public class Scene
{
    /// <summary>
    /// Every object made by Make, keyed by name, so commands such as look and tap find their target
    /// here; an unknown name throws, and Main reports the error and goes on.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public readonly ManagerGame mg;
    public readonly IncubatorControl incubators;
    readonly Camera camera;
    readonly List<Text> texts = new List<Text>();
    readonly List<GameObject> shown = new List<GameObject>();
    readonly List<(Animator, string)> menus = new List<(Animator, string)>();

    public Scene()
    {
        // Reset runs first so that a second Scene starts with no objects, time at zero and no
        // input left over.
        Engine.Reset();
        GameObject code = Make("Code", "Code");
        mg = code.AddComponent<ManagerGame>();
        // IncubatorControl must sit on the same object as ManagerGame, because its Start finds
        // ManagerGame with GetComponent.
        incubators = code.AddComponent<IncubatorControl>();
        mg.admob = code.AddComponent<PublicidadAdmob>();
        mg.admobVideos = code.AddComponent<PublicidadAdmobVideos>();
        // PublicidadAdmobVideos reads ManagerGame's pokebola and incubator flags when a reward
        // arrives, so both ad scripts need mg before any video is shown.
        mg.admob.mg = mg.admobVideos.mg = mg;
        // Seconds of game time, compared in IncubatorControl against totalTimeGame minus the time
        // saved when the egg went in.
        incubators.hatchTime = 30;

        // The phone: the camera, the hand below and in front of it, and the ball in the hand.
        GameObject cam = Make("Camera", "MainCamera");
        camera = cam.AddComponent<Camera>();
        // The hand is half a unit below and one unit in front of the camera, and as a child it
        // turns with the camera.
        GameObject hand = Make("PokeballPos", "Untagged", cam, new Vector3(0, -0.5f, 1));
        // The ball starts at the hand's local position with a 0.25 sphere collider.
        GameObject ball = mg.pokeball = Make("pokeball", "Untagged", cam, hand.transform.localPosition, 0.25f);
        PocketBall pocketBall = ball.AddComponent<PocketBall>();
        Rigidbody body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        ball.AddComponent<Animation>();
        ball.AddComponent<AudioSource>();
        pocketBall.mc = cam.AddComponent<moveCamera>();
        pocketBall.bc = cam.AddComponent<backgroundCamera>();
        pocketBall.mainCamera = cam;
        pocketBall.PokeballPos = hand.transform;
        // PocketBall and ManagerGame share one boom object.
        pocketBall.boom = mg.boom = Make("boom");

        mg.go = Make("go");
        mg.go.AddComponent<MeshRenderer>();
        mg.go.AddComponent<AudioSource>();
        mg.colliderGo = Make("colliderGo", "EnemyCollider", mg.go, Vector3.zero, 1);
        pocketBall.enemy = mg.go.transform;
        // Gift.Update compares the raycast hit with its own gameObject, so the collider has to be
        // on the gift itself and not on a child.
        mg.gift = Make("gift", "Untagged", null, Vector3.zero, 1);
        mg.gift.AddComponent<Gift>().mg = mg;
        // The ground far below, where a missed ball falls.
        Make("ground", "MainCamera", null, new Vector3(0, -1010, 0), 1000);
        // The monster, the ball and the gift are reported by Show whenever they are active.
        shown.AddRange(new[] { mg.go, ball, mg.gift });

        // Show lists a menu as open while its Animator bool, here HelpOn, is true.
        Menu(Make("PanelHelp", "PanelHelp"), "HelpOn");
        Menu(Make("PanelMenu", "PanelMenu"), "MenuOn").AddComponent<Image>();
        mg.menuPokedinos = Menu(Make("menuPokedinos"), "PokedinosOn");
        mg.menuPokedinos.AddComponent<AudioSource>();
        mg.menuEggs = Menu(Make("menuEggs"), "EggsOn");
        mg.menuSpecials = Menu(Make("menuSpecials"), "SpecialsOn");
        mg.menuShop = Menu(Make("menuShop"), "ShopOn");
        mg.inGame = Make("inGame");
        mg.inGame.AddComponent<Image>();
        mg.inGame.AddComponent<AudioSource>();
        mg.panelPokedino = Make("panelPokedino");
        mg.panelPokedino.AddComponent<AudioSource>();

        mg.consola = Label("consola", "");
        mg.pocketBall = Label("pocketBall", "");
        mg.morePocketBall = Label("morePocketBall", "NO BALLS LEFT: WATCH A VIDEO FOR MORE");
        mg.incubatorText = Label("incubatorText", "");
        mg.videoText = Label("videoText", "WATCH A VIDEO TO WIN BALLS");
        mg.videoIncubatorText = Label("videoIncubatorText", "");

        mg.imageBtnPokedinos = Shown("imageBtnPokedinos");
        mg.imageBtnEggs = Shown("imageBtnEggs");
        mg.imageBtnSpecials = Shown("imageBtnSpecials");
        mg.panelEggs = Shown("panelEggs");
        mg.panelEndIncubator = Shown("panelEndIncubator");
        mg.imagePanelEggs = Picture("imagePanelEggs", null, mg.panelEggs).gameObject;
        mg.imagePanelEndEgg = Picture("imagePanelEndEgg", null, mg.panelEndIncubator).gameObject;
        mg.imagePanelEndDino = Picture("imagePanelEndDino", null, mg.panelEndIncubator).gameObject;

        // Four monsters and three eggs, each egg hatching into the special of the same number.
        mg.dinos = Enumerable.Range(0, 4).Select(i => Art("dino" + i)).ToArray();
        // The monster buttons start with no sprite; Show counts a monster as caught once its
        // button's Image has a sprite.
        mg.buttons = Enumerable.Range(0, 4).Select(i => Picture("buttons" + i, null, null).gameObject).ToArray();
        foreach (GameObject b in mg.buttons) Make(b.name + "Label", "Untagged", b, Vector3.zero).AddComponent<Text>().text = "?";
        mg.panelInfo = Enumerable.Range(0, 4).Select(i => Shown("panelInfo" + i, false)).ToArray();
        // Show prints the sprite name of each interactable egg button, so an egg shows as eggN
        // until IncubatorControl swaps in hatchedN.
        mg.buttonsEggs = Enumerable.Range(0, 3).Select(i => Button("buttonsEggs" + i, "egg" + i)).ToArray();
        mg.buttonsSpecials = Enumerable.Range(0, 3).Select(i => Button("buttonsSpecials" + i, "special" + i)).ToArray();
        mg.panelInfoSpecials = Enumerable.Range(0, 3).Select(i => Shown("panelInfoSpecials" + i, false)).ToArray();
        mg.incubatorImage = Enumerable.Range(0, 3).Select(i => Shown("incubatorImage" + i)).ToArray();
        // These sprites are separate objects from the egg sprites, so IncubatorControl's check
        // sprite != end[n] stays true until Hatch sets end[n].
        incubators.end = Enumerable.Range(0, 3).Select(i => Art("hatched" + i)).ToArray();

        // One frame runs every Start before the first command is read.
        Engine.Frame();
    }

    /// <summary>
    /// Parent is set before localPosition so that the position is relative to the parent; a radius
    /// of 0 adds no collider, and a repeated name replaces the earlier entry in objects.
    /// </summary>
    GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default, float radius = 0)
    {
        GameObject g = objects[name] = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = position;
        if (radius > 0) g.AddComponent<SphereCollider>().radius = radius;
        return g;
    }

    GameObject Menu(GameObject g, string flag)
    {
        menus.Add((g.AddComponent<Animator>(), flag));
        return g;
    }

    GameObject Shown(string name, bool active = true)
    {
        GameObject g = Make(name);
        g.SetActive(active);
        shown.Add(g);
        return g;
    }

    Text Label(string name, string text)
    {
        Text t = Make(name).AddComponent<Text>();
        t.text = text;
        texts.Add(t);
        return t;
    }

    // Blank placeholder art.
    static Sprite Art(string name) => new Sprite { name = name };

    Image Picture(string name, string sprite, GameObject parent)
    {
        Image image = Make(name, "Untagged", parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    Button Button(string name, string sprite)
    {
        Image image = Picture(name, sprite, null);
        image.color = new Color(0.5f, 0.5f, 0.5f, 1);
        return image.gameObject.AddComponent<Button>();
    }

    /// <summary>
    /// Splits on spaces and drops empty pieces, so a blank line does nothing; a missing argument
    /// throws, and Main catches it.
    /// </summary>
    public void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait": Wait(float.Parse(w[1])); break;
            case "look": Look(objects[w[1]]); break;
            case "tap": Touch(Screen(objects[w[1]]), TouchPhase.Began); break;
            case "swipe": Swipe(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
            // The key is held for exactly one frame, so GetKeyDown("space") and
            // GetButtonDown("Jump") are true only during that frame.
            case "space":
                Input.keysDown.Add("space");
                Engine.Frame();
                Input.keysDown.Clear();
                break;
            case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    void Wait(float seconds)
    {
        // Runs whole frames of 0.02 s; for example, wait 1.5 gives round(1.5 / 0.02) = 75 frames.
        for (int i = 0; i < MathF.Round(seconds / Time.deltaTime); i++) Engine.Frame();
    }

    // Turns the phone until moveCamera, which reads the gyro, points the camera at the object.
    void Look(GameObject target)
    {
        // moveCamera sets its rotation to Euler(90,0,0) * (x, y, -z, -w) of the attitude, so an
        // attitude of (c.x, c.y, -c.z, -c.w) turns it into Euler(90,0,0) * Inverse(Euler(90,0,0))
        // * LookRotation, which is just LookRotation toward the target; while moveCamera.touched
        // is set, the camera does not turn.
        Quaternion c = Quaternion.Inverse(Quaternion.Euler(90, 0, 0)) * Quaternion.LookRotation(target.transform.position - camera.transform.position);
        Input.gyro.attitude = new Quaternion(c.x, c.y, -c.z, -c.w);
        Engine.Frame();
    }

    Vector2 Screen(GameObject target)
    {
        // The depth from WorldToScreenPoint is dropped, since touches have only x and y.
        Vector3 p = camera.WorldToScreenPoint(target.transform.position);
        return new Vector2(p.x, p.y);
    }

    void Touch(Vector2 position, TouchPhase phase)
    {
        // The touch lasts one frame and is then cleared, so touchCount is 1 only during that
        // frame.
        Input.touches = new[] { new Touch { position = position, phase = phase } };
        Engine.Frame();
        Input.touches = new Touch[0];
    }

    // Touches the ball, drags over the given seconds and lets go; with no drag it is held still.
    void Swipe(float dx, float dy, float seconds)
    {
        Vector2 start = Screen(mg.pokeball);
        // For example, 0.5 s gives 25 frames, and a seconds value of 0 goes straight from Began to
        // Ended.
        int frames = (int)MathF.Round(seconds / Time.deltaTime);
        Touch(start, TouchPhase.Began);
        // Each frame moves a linear share of the drag; with dx 100 over 25 frames, x grows by 4
        // each frame.
        for (int i = 1; i <= frames; i++) Touch(new Vector2(start.x + dx * i / frames, start.y + dy * i / frames), dx == 0 && dy == 0 ? TouchPhase.Stationary : TouchPhase.Moved);
        Touch(new Vector2(start.x + dx, start.y + dy), TouchPhase.Ended);
    }

    // A UI button that calls a public ManagerGame method. An egg or special button works only
    // while interactable, and a button on a panel only while the panel is shown.
    void Click(string method, string arg)
    {
        // The method is found by its public name; an unknown name gives null, and the Invoke or
        // GetParameters call then throws, which Main reports.
        MethodInfo m = typeof(ManagerGame).GetMethod(method);
        // The single text argument is converted for every parameter, in invariant culture, so each
        // parameter receives the same value.
        object[] args = m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // Index used by the checks below; it is 0 when the method has no int as its first
        // parameter.
        int n = args.Length > 0 && args[0] is int i ? i : 0;
        bool pressable = method switch
        {
            "OpenPanelEggs" => mg.buttonsEggs[n].interactable,
            "OpenInfoSpecials" => mg.buttonsSpecials[n].interactable,
            "YesPanelEggs" or "ClosePanelEggs" => mg.panelEggs.activeSelf,
            "ClosePanelEndIncubator" => mg.panelEndIncubator.activeSelf,
            "CloseInfo" => mg.panelInfo[n].activeSelf,
            "CloseInfoSpecials" => mg.panelInfoSpecials[n].activeSelf,
            _ => true
        };
        // A button that cannot be pressed skips the call, but a frame still runs.
        if (pressable) m.Invoke(mg, args);
        Engine.Frame();
    }

    void Show()
    {
        foreach (Text t in texts.Where(t => t.isActiveAndEnabled))
            Console.WriteLine(t.gameObject.name + ": " + t.text + (t.color.g == 0 ? " (red)" : ""));
        Console.WriteLine("shown: " + string.Join(" ", shown.Where(g => g.activeInHierarchy).Select(g => g.name)));
        Console.WriteLine("menus open: " + string.Join(" ", menus.Where(m => m.Item1.GetBool(m.Item2)).Select(m => m.Item1.gameObject.name)));
        Console.WriteLine("monsters caught: " + Numbers(mg.buttons.Select(b => b.GetComponent<Image>().sprite != null)));
        Console.WriteLine("eggs unlocked: " + string.Join(" ", mg.buttonsEggs.Where(b => b.interactable).Select(b => b.image.sprite.name)));
        Console.WriteLine("specials unlocked: " + Numbers(mg.buttonsSpecials.Select(b => b.interactable)));
        Console.WriteLine("sounds: " + string.Join(" ", new[] { ("music", mg.panelPokedino), ("monster", mg.go) }.Where(p => p.Item2.GetComponent<AudioSource>().isPlaying).Select(p => p.Item1)));
    }

    /// <summary>
    /// Lists the indexes of the true flags; for example, false, true, true, false gives "1 2".
    /// </summary>
    static string Numbers(IEnumerable<bool> flags) => string.Join(" ", flags.Select((f, i) => f ? i.ToString() : null).Where(s => s != null));

    static void Main(string[] args)
    {
        // Setting the path drops any values already read, so they load from the new file; it must
        // come before the Scene, whose first frame runs the scripts' Start methods.
        if (args.Length > 0) PlayerPrefs.path = args[0];
        Scene scene = new Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                scene.Run(line);
            }
            catch (Exception e)
            {
                // The failed line is reported and reading goes on with the next one.
                Console.WriteLine("cannot do '" + line + "': " + e.Message);
            }
        }
    }
}

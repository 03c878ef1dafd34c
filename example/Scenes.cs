// The engine's part of the game, on the engine stand-in: what the scenes MainMenu and MotionScene
// hold, created in code instead of scene files, with blank placeholders for the art.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register must run before SceneManager.LoadScene, which throws for an unregistered name; each
/// Build method then runs at the end of the frame that asked for the load, after the host has
/// emptied the scene.
/// </summary>
public static class Scenes {
    /// <summary>The booster prefab of the loaded MotionScene, which its spawn button hands in.</summary>
    public static GameObject Booster;

    /// <summary>
    /// Given as ColorMap to every dasher and ball prefab; Instantiate remaps only references that
    /// point into the copied tree, so all spawned copies share this one array.
    /// </summary>
    static readonly Color[] Palette = { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0) };

    public static void Register() {
        EngineHost.RegisterScene("MainMenu", BuildMainMenu);
        EngineHost.RegisterScene("MotionScene", BuildMotionScene);
    }

    static void BuildMainMenu() {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<MainMenuManager>();
    }

    static void BuildMotionScene() {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        // The manager and its Camera sit on the same object, so GetComponent on the
        // MainCamera-tagged object finds the manager once the scene is built.
        var manager = camera.AddComponent<MotionSceneManager>();
        manager.myCamera = camera.AddComponent<Camera>();

        // Only the Items section starts active; an inactive object is not Live, so Find and the
        // tag searches skip the other six until something activates them.
        manager.itemsSections = Section("Items", true);
        manager.BordersSection = Section("Borders", false);
        manager.DashersSection = Section("Dashers", false);
        manager.BoostersSection = Section("Boosters", false);
        manager.BordersProperties = Section("BordersProperties", false);
        manager.DashersProperties = Section("DashersProperties", false);
        manager.BoostersProperties = Section("BoostersProperties", false);

        // Each Border call returns a prefab already taken out of the scene with its sides, so the
        // octagon copy made below is the only border present at load, tagged BorderParent.
        manager.OctagonBorder = Border("Octagon", true, false);
        manager.OctagonInHoleBorder = Border("OctagonInHole", true, true);
        manager.SquareBorder = Border("Square", false, false);
        manager.RectangleBorder = Border("Rectangle", false, false);
        manager.currentBorder = Object.Instantiate(manager.OctagonBorder, Vector3.zero, Quaternion.identity);

        manager.squareSloid = Dasher("SquareSolid", PlayerStat.Solid);
        manager.squareFloat = Dasher("SquareFloat", PlayerStat.Float);
        manager.ballBounce = Ball();
        manager.selectedDasherPointer = Piece("Pointer");
        // The booster is kept in the static field rather than on the manager, and is made a prefab
        // only after its collider and SpeedMulti are added, so its copies carry both.
        Booster = new GameObject("Booster") { tag = "Booster" };
        Booster.transform.localScale = new Vector3(0.2f, 0.12f, 0.12f);
        Booster.AddComponent<Collider2D>();
        Booster.AddComponent<SpeedMulti>();
        EngineHost.MakePrefab(Booster);

        // Each Control call leaves a fresh, unparented object in the scene; the values set below
        // are in place before any script starts.
        manager.borderRotation = Control<InputField>("BorderRotation");
        manager.borderRotation.text = "0";
        manager.sizeBorder = Control<Slider>("SizeBorder");
        manager.sizeBorder.value = 0.5f;
        manager.sizeBorderText = Control<Text>("SizeBorderText");
        manager.sizeDasher = Control<Slider>("SizeDasher");
        manager.sizeDasher.value = 0.5f;
        manager.sizeDasherText = Control<Text>("SizeDasherText");
        manager.speedDasher = Control<Slider>("SpeedDasher");
        manager.speedDasher.value = 0.4f;
        manager.speedDasherText = Control<Text>("SpeedDasherText");
        manager.xPos = Control<InputField>("DasherX");
        manager.yPos = Control<InputField>("DasherY");
        manager.xPosBooster = Control<InputField>("BoosterX");
        manager.yPosBooster = Control<InputField>("BoosterY");
        manager.sizeBooster = Control<Slider>("SizeBooster");
        manager.sizeBooster.value = 0.5f;
        manager.sizeBoosterText = Control<Text>("SizeBoosterText");
        manager.leavePlankToggle = Control<Toggle>("LeavePlank");
        manager.leaveDuplicateToggle = Control<Toggle>("LeaveDuplicate");
        manager.selfDestroySeconds = Control<InputField>("SelfDestroySeconds");
        manager.selfDestroySeconds.text = "0";
        // The Button is added to the Image's own object, so its image property, which looks up the
        // Image beside it, finds this one.
        manager.playpause = Control<Image>("PlayPause").gameObject.AddComponent<Button>();
        manager.playIMG = new Sprite();
        manager.pauseIMG = new Sprite();
        manager.highlightBtnColor = new Color(1, 0.8f, 0.2f);
    }

    static GameObject Section(string name, bool shown) {
        var section = new GameObject(name);
        section.SetActive(shown);
        return section;
    }

    static T Control<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>A border prefab: the parent with BordersScript and its sides as children.</summary>
    static GameObject Border(string name, bool hexaShape, bool inHoleHexa) {
        // Every border gets the four straight sides; the diagonal ones exist only for hexaShape
        // and extraTop only for inHoleHexa, so Square and Rectangle come out the same here and
        // OctagonInHole gets all nine.
        var parent = new GameObject(name) { tag = "BorderParent" };
        var border = parent.AddComponent<BordersScript>();
        border.hexaShape = hexaShape;
        border.inHoleHexa = inHoleHexa;
        border.BordersColor = Color.white;
        border.top = Side(parent, 0, 2.5f);
        border.bottom = Side(parent, 0, -2.5f);
        border.left = Side(parent, -2.5f, 0);
        border.right = Side(parent, 2.5f, 0);
        if (hexaShape) {
            border.topLeft = Side(parent, -1.8f, 1.8f);
            border.topRight = Side(parent, 1.8f, 1.8f);
            border.bottomLeft = Side(parent, -1.8f, -1.8f);
            border.bottomRight = Side(parent, 1.8f, -1.8f);
        }
        if (inHoleHexa) {
            border.extraTop = Side(parent, 0, 3);
        }
        // MakePrefab recurses over children, so the sides leave the scene together with their
        // parent.
        return EngineHost.MakePrefab(parent);
    }

    static GameObject Side(GameObject parent, float x, float y) {
        var side = new GameObject("Side") { tag = "Border" };
        side.transform.parent = parent.transform;
        side.transform.position = new Vector3(x, y, 0);
        side.transform.localScale = new Vector3(1, 0.1f, 1);
        side.AddComponent<SpriteRenderer>();
        side.AddComponent<Collider2D>();
        return side;
    }

    /// <summary>
    /// Plank and Path are separate prefabs, not children, so every spawned copy of this dasher
    /// keeps pointing at the same two prefabs rather than at copies of them.
    /// </summary>
    static GameObject Dasher(string name, PlayerStat stat) {
        GameObject dasher = Body(name);
        var script = dasher.AddComponent<PlayerSolid>();
        script.playerStat = stat;
        script.plank = Piece("Plank");
        script.path = Piece("Path");
        // The SelfDestroyer is added after Piece made Path a prefab; it is still part of that
        // prefab, so each trail copy gets one.
        script.path.AddComponent<SelfDestroyer>();
        script.collisionSound = new AudioClip();
        script.ColorMap = Palette;
        return EngineHost.MakePrefab(dasher);
    }

    static GameObject Ball() {
        GameObject ball = Body("Ball");
        var script = ball.AddComponent<BallBouncer>();
        // This AudioSource is inside the ball's tree, so Instantiate points each copy's
        // audioSource at the copy's own source.
        script.audioSource = ball.GetComponent<AudioSource>();
        script.plank = Piece("Plank");
        script.path = Piece("Path");
        script.path.AddComponent<SelfDestroyer>();
        script.collisionSound = new AudioClip();
        script.ColorMap = Palette;
        return EngineHost.MakePrefab(ball);
    }

    /// <summary>
    /// Body leaves the object in the scene; Dasher and Ball make it a prefab only after adding
    /// their script. The Rigidbody2D lets the host move it by velocity at each physics step, and
    /// the 0.5 scale is its collider box.
    /// </summary>
    static GameObject Body(string name) {
        var body = new GameObject(name) { tag = "Dasher" };
        body.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<Collider2D>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<AudioSource>();
        return body;
    }

    /// <summary>A prefab that is only a sprite: a plank, a trail piece, the pointer.</summary>
    static GameObject Piece(string name) {
        var piece = new GameObject(name);
        piece.AddComponent<SpriteRenderer>();
        return EngineHost.MakePrefab(piece);
    }
}

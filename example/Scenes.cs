using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for the scene files: registers each scene by name and build index as a
/// function that creates its objects, sets their fields as the inspector would and wires each
/// button to the public method it calls. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    static bool touchInput;
    static CurrentSkinManager skins;
    static SkinObject[] skinObjects;
    static GameObject moonstonePrefab;

    // Skin number = index; the last three are unlocked by trials 10, 20 and 30.
    static readonly int[] prices = { 0, 50, 200, 0, 0, 0 };
    static readonly int[] trialOfSkin = { 0, 0, 0, 10, 20, 30 };

    public static void Setup(string saveFolder, bool touch = false)
    {
        Directory.CreateDirectory(saveFolder);
        Engine.Reset(saveFolder);
        touchInput = touch;
        MakePrefabs();

        Engine.AddScene("Main Menu", MainMenuScene);
        for (int n = 1; n <= 40; n++)
        {
            int level = n;
            Engine.AddScene("Trial " + n, () => TrialScene(level));
        }
        Engine.AddScene("LevelSelector", LevelSelectorScene);
        Engine.AddScene("SkinSelector", SkinSelectorScene);
        Engine.AddScene("Settings", SettingsScene);
        Engine.AddScene("Credits", CreditsScene);
        Engine.AddScene("Tutorial", TutorialScene);
        Engine.AddScene("Endless Mode", EndlessScene);
    }

    static void MakePrefabs()
    {
        skins = ScriptableObject.CreateInstance<CurrentSkinManager>();
        skins.skinObjects = new GameObject[prices.Length];
        skinObjects = new SkinObject[prices.Length];
        for (int n = 0; n < prices.Length; n++)
        {
            GameObject skin = Engine.Prefab("Skin " + n);
            skin.tag = "Player";
            skin.AddComponent<Box>();
            skin.AddComponent<Animator>();
            skin.AddComponent<BoxCollider2D>();
            skins.skinObjects[n] = skin;

            skinObjects[n] = ScriptableObject.CreateInstance<SkinObject>();
            skinObjects[n].skinName = "Skin " + n;
            skinObjects[n].skinNumber = n;
            skinObjects[n].price = prices[n];
        }

        moonstonePrefab = Engine.Prefab("Moonstone");
        MakeMoonstone(moonstonePrefab);

        Engine.Prefab("Background", "BG");

        GameObject moving = Engine.Prefab("Moving Platform", "Platforms");
        MakePlatform(moving, 4).localWaypoints = new[] { new Vector3(-4, 0), new Vector3(4, 0) };
        moving.AddComponent<PlatformPooling2>().platform = moving;

        GameObject spinning = Engine.Prefab("Spinning Platform", "Platforms");
        MakeSpinning(spinning, 7, 40).isRandomPosition = true;
        spinning.AddComponent<PlatformPooling2>().platform = spinning;
    }

    static void MakeMoonstone(GameObject stone)
    {
        stone.AddComponent<Moonstone>();
        BoxCollider2D trigger = stone.AddComponent<BoxCollider2D>();
        trigger.isTrigger = true;
        trigger.size = new Vector2(1.5f, 1.5f);
    }

    static PlatformController MakePlatform(GameObject platform, float speed)
    {
        PlatformParts(platform, 4);
        PlatformController controller = platform.AddComponent<PlatformController>();
        controller.speed = speed;
        controller.waitTime = 1.2f;
        controller.easeAmount = 1;
        controller.sfx = Clip("platform");
        return controller;
    }

    static Platform_Rotating MakeSpinning(GameObject platform, float length, float speed)
    {
        PlatformParts(platform, length);
        Platform_Rotating rotating = platform.AddComponent<Platform_Rotating>();
        rotating.rotatingSpeed = speed;
        return rotating;
    }

    static void PlatformParts(GameObject platform, float length)
    {
        platform.AddComponent<Platform>().platformScore = 1;
        platform.AddComponent<BoxCollider2D>().size = new Vector2(length, 0.6f);
        platform.AddComponent<AudioSource>();
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        if (tag != null)
            go.tag = tag;
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static Text Label(string name, GameObject parent = null, string tag = null, string text = "")
    {
        Text label = Obj(name, parent, tag).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button AddButton(GameObject go, UnityAction onClick)
    {
        Button button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A button that loads its levelName, through GoToMainMenu unless another method is named.</summary>
    static void Loader(string name, string scene, System.Func<LevelSelectorManager, UnityAction> method = null)
    {
        LevelSelectorManager manager = Obj(name).AddComponent<LevelSelectorManager>();
        manager.levelName = scene;
        AddButton(manager.gameObject, method?.Invoke(manager) ?? manager.GoToMainMenu);
    }

    // The triggers whose clips bring a skin dialog on screen (true) or take it off (false).
    static readonly Dictionary<string, bool> dialogClips = new Dictionary<string, bool>
    {
        ["Tapped"] = true, ["ShowInsufficientScreen"] = true, ["ShowTrial"] = true, ["Cancelling"] = false,
    };

    /// <summary>A skin dialog, hidden until a trigger's clip shows it.</summary>
    static GameObject Dialog(string name, string closeButton)
    {
        GameObject dialog = Obj(name);
        dialog.AddComponent<Animator>().shows = dialogClips;
        AddButton(Obj(closeButton, dialog), dialog.AddComponent<ConfirmationScreen>().Cancel);
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>The objects every scene has; the kept ones destroy their duplicates.</summary>
    static Camera Persistent()
    {
        GameControl gameControl = Obj("GameControl").AddComponent<GameControl>();
        gameControl.levelToUnlockEndless = 6;
        gameControl.adsCounter = 4;
        gameControl.purchasedSkinNumbers = new List<int> { 0 };
        gameControl.isMobileInput = touchInput;

        Obj("SaveLoadManager").AddComponent<SaveLoadManager>();

        SoundManager sound = Obj("SoundManager").AddComponent<SoundManager>();
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.tapButton = Clip("tap");
        sound.endlesslocked = Clip("locked");
        sound.pause = Clip("pause");
        sound.buySkin = Clip("buy skin");
        sound.equipped = Clip("equipped");
        sound.moonstone = Clip("moonstone");
        sound.confirmationScreen = Clip("confirmation");
        sound.hit = Clip("hit");
        sound.cameraClick = Clip("camera click");
        sound.levelComplete = Clip("level complete");

        GameObject soundtrack = Obj("Soundtrack", tag: "Soundtrack");
        soundtrack.AddComponent<AudioSource>();
        soundtrack.AddComponent<Soundtrack>();

        Obj("AdManager").AddComponent<AdManager>().timer = 30;

        Camera camera = Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 7, -10);
        camera.orthographicSize = 12;
        return camera;
    }

    static void MainMenuScene()
    {
        Persistent();
        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.totalMoonstone = Label("Moonstones", Obj("MoonstonePoints", tag: "MoonstonePoints"));
        RewardAds rewardAds = Obj("RewardAds").AddComponent<RewardAds>();
        rewardAds.forMainMenu = true;
        AddButton(Obj("Reward", tag: "RewardAds"), rewardAds.ActivateAds);
        AddButton(Obj("LevelSelector"), menu.LevelSelector);
        AddButton(Obj("SkinSelector"), menu.SkinSelector);
        AddButton(Obj("Settings"), menu.Settings);
        AddButton(Obj("Tutorial"), menu.Tutorial);
        AddButton(Obj("DeleteData"), menu.DeleteData);
        AddButton(Obj("Quit"), menu.Quit);
    }

    static void LevelSelectorScene()
    {
        Persistent();
        LevelSelector selector = Obj("LevelSelector").AddComponent<LevelSelector>();
        selector.levelButtons = new Button[40];
        for (int n = 1; n <= 40; n++)
        {
            LevelSelectorManager manager = Obj("Level " + n).AddComponent<LevelSelectorManager>();
            manager.levelName = "Trial " + n;
            manager.gameObject.AddComponent<Animator>();
            selector.levelButtons[n - 1] = AddButton(manager.gameObject, manager.LoadSelectedLevel);
            Obj("Number " + n, manager.gameObject);
            Obj("Lock " + n, manager.gameObject);
            Obj("Frame " + n, manager.gameObject).AddComponent<Image>();
            Obj("Stars " + n, manager.gameObject);
        }
        Loader("Endless", "Endless Mode", manager => manager.LoadEndlessMode);
        Loader("Back", "Main Menu");
    }

    static void SettingsScene()
    {
        Persistent();
        GameObject devMode = Obj("DevMode");
        Toggle toggle = devMode.AddComponent<Toggle>();
        DevMode script = devMode.AddComponent<DevMode>();
        toggle.onValueChanged.AddListener(on => script.DevModeMobile());
        Loader("Credits", "Credits");
        Loader("Back", "Main Menu");
    }

    static void CreditsScene()
    {
        Persistent();
        AddButton(Obj("Back"), Obj("Credits").AddComponent<Credits>().GoToMainMenu);
    }

    static void SkinSelectorScene()
    {
        Persistent();
        MoonstoneCountInSkins count = Obj("MoonstoneCount").AddComponent<MoonstoneCountInSkins>();
        count.totalMoonstone = Label("Moonstones", count.gameObject);

        for (int n = 0; n < prices.Length; n++)
        {
            GameObject card = Obj("Skin " + n);
            if (trialOfSkin[n] == 0)
            {
                GameObject cover = Label("Cover " + n, card, text: "not owned").gameObject;
                SkinStats stats = card.AddComponent<SkinStats>();
                stats.skinObject = skinObjects[n];
                stats.priceText = Label("Price " + n, cover);
                stats.equippedText = Label("Equipped " + n, card, text: "EQUIPPED");
                stats.isUsingRotationUI = true;
                stats.rotationUI = Preview(card, n, out stats.skinImage);
                stats.skinImageWhenPurchased = new Sprite();
                stats.insufficientMoonstoneScreen = Dialog("Insufficient " + n, "OK " + n);
                stats.buySkinScreen = Dialog("Buy dialog " + n, "Close " + n);
                AddButton(Obj("Buy " + n, stats.buySkinScreen), stats.BuySkin);
                AddButton(Obj("Cancel " + n, stats.buySkinScreen), stats.CancelBuyingSkin);
                AddButton(card, stats.ShowConfirmation);
                AddButton(Obj("Equip " + n), stats.EquipSkin);
            }
            else
            {
                SkinStatsByTrial stats = card.AddComponent<SkinStatsByTrial>();
                stats.skinObject = skinObjects[n];
                stats.trialNumber = trialOfSkin[n];
                stats.trialText = Label("Trial text " + n, card, text: "Trial " + trialOfSkin[n]);
                stats.equippedText = Label("Equipped " + n, card, text: "EQUIPPED");
                stats.rotationUI = Preview(card, n, out stats.skinImage);
                stats.skinImageWhenLevelCompleted = new Sprite();
                stats.insufficientTrialLevel = Dialog("Locked " + n, "OK " + n);
                stats.insufficientLevelText = Label("Locked text " + n, stats.insufficientTrialLevel);
                AddButton(card, stats.ShowInsufficientLevel);
            }
        }
        Loader("Back", "Main Menu");
    }

    static Rotation_UI Preview(GameObject card, int n, out Image image)
    {
        GameObject preview = Obj("Preview " + n, card);
        image = preview.AddComponent<Image>();
        Rotation_UI rotation = preview.AddComponent<Rotation_UI>();
        rotation.rotatingSpeed = 30;
        return rotation;
    }

    static void TrialScene(int level)
    {
        // Platforms every 14 units, more of them and faster as the level grows; every third spins
        // between the lanes, the others slide from one lane to the other.
        int count = 2 + level / 3;
        LevelScene(12, level == 40 ? "Main Menu" : "Trial " + (level + 1), 20 + 14 * count, level);
        GameObject handler = Obj("Platforms");
        handler.AddComponent<PlatformHandlerInTrialMode>();
        for (int k = 0; k < count; k++)
        {
            float y = 20 + 14 * k;
            if (k % 3 == 2)
            {
                MakeSpinning(Obj("Platform " + (k + 1), handler, y: y), 8, 40 + level);
            }
            else
            {
                float lane = k % 2 == 0 ? -4 : 4;
                PlatformController controller = MakePlatform(Obj("Platform " + (k + 1), handler, x: lane, y: y), 4 + level * 0.1f);
                controller.localWaypoints = new[] { Vector3.zero, new Vector3(-2 * lane, 0) };
            }
            MakeMoonstone(Obj("Moonstone " + (k + 1), x: k % 2 == 0 ? 4 : -4, y: y + 7));
        }
    }

    static void TutorialScene()
    {
        LevelScene(15, "Trial 1", 300, 0);
        DialogueManager dialogue = Obj("DialogueManager").AddComponent<DialogueManager>();
        dialogue.dialogue = new Dialogue
        {
            sentences = new[]
            {
                "Both boxes climb on their own. Hold the right box back and let the left one go ahead.",
                "Now let the right box climb past the left one.",
                "Hold the left box back until the stop sign shows.",
                "The boxes can only be so far apart: the one ahead waits at the stop sign.",
                "Dodge the platforms, collect moonstones and reach the finish line!",
            }
        };
        dialogue.dialogueBox = Obj("DialogueBox");
        dialogue.dialogueBoxAnimator = dialogue.dialogueBox.AddComponent<Animator>();
        dialogue.dialogueText = Label("Dialogue", dialogue.dialogueBox);
        dialogue.fingersAnimator = Obj("Fingers").AddComponent<Animator>();
        dialogue.arrowAnimator = Obj("Arrow").AddComponent<Animator>();
        dialogue.stopSign = GameObject.Find("StopSign");
        dialogue.tapContinueText = Label("Continue", text: "tap to continue").gameObject;
        AddButton(dialogue.tapContinueText, dialogue.MoveBoxAgain);
        dialogue.tapContinueText.SetActive(false);
    }

    static void EndlessScene()
    {
        LevelScene(12, null, 0, 0);
        PlatformGenerator2 generator = Obj("PlatformGenerator", y: 10).AddComponent<PlatformGenerator2>();
        generator.point = GameObject.Find("Generator Point").transform;
        generator.platformDistance = 10;
        GameObject moonstones = Obj("MoonstoneGenerator");
        ObjectPooling pool = moonstones.AddComponent<ObjectPooling>();
        pool.platform = moonstonePrefab;
        pool.platformAmount = 3;
        moonstones.AddComponent<MoonstoneGenerator>().moonstonePool = pool;
    }

    /// <summary>
    /// What the trials, the tutorial and endless mode share. A level scene without a next level is
    /// endless and has no finish line.
    /// </summary>
    static void LevelScene(int boxDistance, string nextLevel, float finishY, int level)
    {
        bool endless = nextLevel == null;
        Camera camera = Persistent();
        Obj("Generator Point", camera.gameObject, y: 15);
        Obj("Destroy Point", camera.gameObject, y: -20);
        GameObject background = Obj("Background");
        background.AddComponent<MeshRenderer>();
        background.AddComponent<ScrollUV>();
        Obj("RandomBG").AddComponent<RandomBG>();

        GameObject gm = Obj("GM", tag: "GM");
        InGameManager manager = gm.AddComponent<InGameManager>();
        G1_Movement movement = gm.AddComponent<G1_Movement>();
        movement.boxSpeed = 5;
        movement.boxDistance = boxDistance;
        movement.cam = camera;
        manager.isEndlessMode = endless;
        manager.currentSkinManager = skins;
        manager.player1Pos = Obj("Player 1 start", x: -4).transform;
        manager.player2Pos = Obj("Player 2 start", x: 4).transform;
        manager.gameModeName = Label("GameModeName", tag: "GameModeName");

        Obj("ScoreManager").AddComponent<ScoreManager>();
        Label("IngameScore", tag: "IngameScore").gameObject.AddComponent<Animator>();
        Label("Moonstones", Obj("MoonstonePoints", tag: "MoonstonePoints"));
        Label("High score", Obj("HighScore", tag: "HighScore"));
        if (endless)
            Label("IGNewBestText", tag: "IGNewBestText", text: "new best");
        Label("StopSign", tag: "StopSign", text: "STOP");

        RewardAds rewardAds = Obj("RewardAds").AddComponent<RewardAds>();
        AddButton(Obj("Reward", tag: "RewardAds"), rewardAds.ActivateAds);

        GameObject pauseButton = Obj("PauseButton", tag: "PauseButton");
        pauseButton.AddComponent<Image>();
        Pause pause = pauseButton.AddComponent<Pause>();
        AddButton(pauseButton, pause.PauseGame);
        pause.pauseScreen = Obj("PauseScreen");
        AddButton(Obj("Resume", pause.pauseScreen), pause.Resume);
        AddButton(Obj("Restart", pause.pauseScreen), pause.Restart);
        AddButton(Obj("GotoMenu", pause.pauseScreen), pause.GotoMenu);

        GameObject gameOver = Obj("GameOver");
        GameOverScreen gameOverScreen = gameOver.AddComponent<GameOverScreen>();
        manager.gameOverScreen = gameOverScreen;
        gameOverScreen.scoreText = Label("Score", gameOver);
        if (endless)
            Label("NewBestText", gameOver, "NewBestText", "NEW BEST");
        Label("HighScoreText", gameOver, "HighScoreText");
        Label("GOCMoonstoneCount", gameOver, "GOCMoonstoneCount");
        AddButton(Obj("TryAgain", gameOver), gameOverScreen.TryAgain);
        AddButton(Obj("GotoMenu", gameOver), gameOverScreen.GotoMenu);

        if (endless)
            return;

        Obj("FinishLine", tag: "FinishLine", y: finishY);
        GameObject complete = Obj("LevelComplete", tag: "LevelCompleteScreen");
        LevelCompleteScreen completeScreen = complete.AddComponent<LevelCompleteScreen>();
        completeScreen.scoreText = Label("Score", complete);
        completeScreen.nextLevel = nextLevel;
        Label("LCSMoonstoneCount", complete, "LCSMoonstoneCount");
        if (level == 5)
            Label("EndlessModeUnlocked", complete, "EndlessModeUnlocked", "Endless mode unlocked!");
        if (level == 10 || level == 20 || level == 30)
            Label("SkinUnlocked" + level, complete, "SkinUnlocked" + level, "New skin unlocked!");
        AddButton(Obj("TryAgain", complete), completeScreen.TryAgain);
        AddButton(Obj("NextLevel", complete), completeScreen.NextLevel);
        AddButton(Obj("GotoMenu", complete), completeScreen.GotoMenu);
    }
}

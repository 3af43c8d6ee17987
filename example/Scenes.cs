// The host's part of the scenes: the objects and their fields, as the engine's scene files
// and Inspector would set them.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Registers Loading, Scene1, and Download with GM's fields as name=value.</summary>
    public static void register(string[] gmFields)
    {
        // The Download builder keeps gmFields, so every load of Download sets the same GM fields
        // again.
        Host.scenes["Loading"] = loading;
        Host.scenes["Scene1"] = scene1;
        Host.scenes["Download"] = () => download(gmFields);
    }

    /// <summary>
    /// SetActive comes last, so a component added before it sees the object active, while one a
    /// caller adds afterwards to an inactive object gets Awake only in a frame when the object is
    /// active.
    /// </summary>
    static GameObject make(string name, GameObject parent, string text = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        if (text != null)
            go.AddComponent<Text>().text = text;
        go.SetActive(active);
        return go;
    }

    static void loading()
    {
        GameObject go = make("LoadingScreen", null);
        go.AddComponent<LoadingScreen>().loadingPanel = make("LoadingPanel", go, "Loading...");
    }

    static void scene1()
    {
        // The object is active as each component is added, so those that are MonoBehaviours run
        // Awake in the order they are added here, ChangeColor last.
        GameObject globals = make("Globals", null);
        globals.AddComponent<ShareableData>();
        globals.AddComponent<MyPref>();
        globals.AddComponent<MyCons>();
        globals.AddComponent<MyAlgo>();
        // One named material that ChangeColor recolours on every Update.
        globals.AddComponent<ChangeColor>().yourGradientMaterial = new Material { name = "Gradient" };

        GameObject sound = make("SoundMgr", null);
        SoundMgr soundMgr = sound.AddComponent<SoundMgr>();
        soundMgr.music = make("Music", sound).AddComponent<AudioSource>();
        soundMgr.sound = make("Sound", sound).AddComponent<AudioSource>();
        // Each clip is named so that what the sound sources print says which clip played.
        soundMgr.click = new AudioClip { name = "click" };
        soundMgr.word = new AudioClip { name = "word" };
        soundMgr.reward = new AudioClip { name = "reward" };
        soundMgr.errorSound = new AudioClip { name = "error" };
        soundMgr.wordComplete = new AudioClip { name = "wordComplete" };

        GameObject canvas = make("UI_Manager", null);
        // UI_Manager's Awake runs inside AddComponent, so its Instance is set before screens is
        // filled below.
        UI_Manager ui = canvas.AddComponent<UI_Manager>();
        GameObject main = make("MainScreen", canvas);
        GameObject title = make("Title", main, "Guess the Word");
        title.AddComponent<EasyTween>();
        main.AddComponent<MainScreen>().guessWord = title.GetComponent<EasyTween>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject cell = make("Cell" + i, main);
            cell.AddComponent<EasyTween>();
            cell.AddComponent<Animator>();
            // Delays step by half a second: Cell1 gets 0.5, Cell2 1.0 and Cell3 1.5.
            cell.AddComponent<MyCell>().time = 0.5f * i;
        }
        string[] modes = { "TextMode", "PictureMode", "MissingMode" };
        foreach (string mode in modes)
        {
            GameObject button = make(mode, main);
            MyButton myButton = button.AddComponent<MyButton>();
            myButton.button = button.AddComponent<Button>();
            // Each mode button gets a child label named after it, such as TextModeLabel showing
            // TextMode.
            myButton.buttonText = make(mode + "Label", button, mode).GetComponent<Text>();
        }
        GameObject row = make("RewardRow", main, "Day 1");
        // The tick starts hidden.
        row.AddComponent<RewardRow>().ui = make("Tick", row, "done", false).AddComponent<Image>();

        // The order must follow ScreenState, since showScreen(state) activates screens[state]: 1
        // is text mode with three-letter words and three slots, 2 is picture mode with tag medium
        // and nine slots, and 3 is missing-letter mode with four-letter words and four slots.
        ui.screens = new[] { main, screen<GamePlay>("GamePlay", canvas, "words", "3", 3), screen<GamePlayImage>("GamePlayImage", canvas, "medium", "", 9), screen<GamePlayMissing>("GamePlayMissing", canvas, "words", "4", 4) };

        // Stays inactive until showScreen opens a game screen while help is still due.
        ui.helpScreen = make("HelpScreen", canvas, "How to play", false);
        HelpAnim help = ui.helpScreen.AddComponent<HelpAnim>();
        help.activeSlide = make("ActiveSlide", ui.helpScreen, "Drag");
        help.inActiveSlide = make("InActiveSlide", ui.helpScreen, "drag");
        help.activeTap = make("ActiveTap", ui.helpScreen, "Tap");
        help.inActiveTap = make("InActiveTap", ui.helpScreen, "tap");
    }

    static GameObject screen<T>(string name, GameObject canvas, string xmlName, string wordLength, int slotCount) where T : GamePlay, new()
    {
        // The screen starts inactive, so GamePlay's Start, which lays out the first word, waits
        // until showScreen activates the screen.
        GameObject screen = make(name, canvas, null, false);
        T gamePlay = screen.AddComponent<T>();
        gamePlay.xmlName = xmlName;
        gamePlay.wordLength = wordLength;
        gamePlay.letters = make("Letters", screen).transform;
        GameObject inventory = make("Inventory", screen);
        GameObject slots = make("Slots", inventory);
        for (int i = 0; i < slotCount; i++)
        {
            GameObject slot = make("Slot" + i, slots);
            slot.AddComponent<Image>();
            slot.AddComponent<Slot>();
            // Each slot sits one unit right of the last; every parent is at the origin, so Slot2's
            // world position is (2,0,0), the point a scripted drag drops at.
            slot.transform.localPosition = new Vector3(i, 0, 0);
        }
        gamePlay.slots = slots.transform;
        Inventory inv = inventory.AddComponent<Inventory>();
        // Inventory's slots and inventoryText are private, so they are set by reflection; the Word
        // text starts empty.
        inspect(inv, "slots", slots.transform);
        inspect(inv, "inventoryText", make("Word", screen, "").GetComponent<Text>());
        return screen;
    }

    /// <summary>Sets a serialized private field, as the Inspector does.</summary>
    static void inspect(object component, string field, object value)
    {
        // The field must be a private instance field of exactly that name; otherwise GetField
        // gives null and this line throws.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static void download(string[] gmFields)
    {
        GameObject go = make("GameServerAPI", null);
        // The Loading panel starts hidden.
        go.AddComponent<GameServerAPI>().loading = make("Loading", go, "Loading...", false);
        go.AddComponent<ShareableData>();
        GM gm = go.AddComponent<GM>();
        foreach (string pair in gmFields)
        {
            // The split keeps any later '=' in the value, so a=b=c sets field a to b=c; a pair
            // without '=' throws at kv[1].
            string[] kv = pair.Split('=', 2);
            // Only public instance fields match, and ChangeType parses with the current culture,
            // so an int field given 3 gets 3.
            FieldInfo f = typeof(GM).GetField(kv[0]);
            f.SetValue(gm, Convert.ChangeType(kv[1], f.FieldType));
        }
    }
}

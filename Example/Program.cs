// The start: plays the part of Unity and of the game's scenes. It builds the scenes, reads host
// events from standard input, one a line, and runs a frame after each (README.md lists them).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Turns one text command into game input or inspection and then advances frames. The host must
/// call Start before the first Do, because Start sets the save folder and the scene builder that
/// every later scene command relies on.
/// </summary>
public static class Host
{
    /// <summary>
    /// With no argument, saves go to a "saves" folder under the current working directory.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "saves");
        string line;
        // ReadLine returns null at end of input, which ends the loop; every line read before that,
        // including a blank one, goes to Do.
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    /// <summary>Saves go to iSaveFolder.</summary>
    public static void Start(string iSaveFolder)
    {
        // CreateDirectory does nothing when the folder already exists. It must come first, because
        // s_ChooseProfile.Awake lists the "*.profile" files in this folder, and Directory.GetFiles
        // throws if the folder is missing.
        Directory.CreateDirectory(iSaveFolder);
        Application.persistentDataPath = iSaveFolder;
        // Build parses the names that Do passes to LoadScene: "menu", "map", or "level <mission>
        // [kind]".
        SceneManager.build = Build;
    }

    public static void Do(string iLine)
    {
        // The line is split on spaces with empty entries dropped. A blank line therefore gives an
        // empty array, and reading w[0] throws.
        var w = iLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Any command, an unrecognised word included, is followed by one frame. "frames N"
        // replaces that with N frames, and "frames 0" runs none.
        int frames = 1;
        switch (w[0])
        {
            // The words are joined back with single spaces, so "level  Figure 2" becomes the scene
            // name "level Figure 2", which Build splits again.
            case "menu": case "map": case "level": SceneManager.LoadScene(string.Join(" ", w)); break;
            // Enum.Parse here is case-sensitive and throws on a name not in TMessageName.
            case "message": Message(Enum.Parse<TMessageName>(w[1])); break;
            // Both coordinates are parsed with the invariant culture, so "-3.6" reads the same on
            // any machine; z is always 0.
            case "mouse": Input.mousePosition = new Vector3((float)Parse(w[1], typeof(float)), (float)Parse(w[2], typeof(float)), 0); break;
            case "down": Input.down = true; break;
            case "up": Input.up = true; break;
            case "frames": frames = int.Parse(w[1]); break;
            case "call": Call(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
            case "set":
                // The form is "set Type.Field value", and only the first two dot-separated parts
                // are used. The type is looked up in the assembly that holds s_Player. GetField
                // without flags finds public fields only, and SetValue(null, ...) only works for a
                // static one.
                var f = typeof(s_Player).Assembly.GetType(w[1].Split('.')[0]).GetField(w[1].Split('.')[1]);
                // Everything after the field name becomes the value, so "set s_Player.playername
                // Ann Lee" keeps the space.
                f.SetValue(null, Parse(string.Join(" ", w.Skip(2)), f.FieldType));
                break;
            case "print": Print(); break;
        }
        // Frames run after the command, so the caller's next check sees the command's effect plus
        // at least the default frame.
        for (; frames > 0; frames--)
            Loop.Frame();
    }

    /// <summary>
    /// When several objects share a name, the last match in GameObject.all wins; with no match the
    /// result is null.
    /// </summary>
    public static GameObject Find(string iName) => GameObject.all.LastOrDefault(g => g.name == iName);

    static void Call(GameObject iObj, string iMethod, string[] iArgs)
    {
        // The GameObject itself is searched before its components. So "call Options SetActive
        // true" reaches GameObject.SetActive, while "call Options Close" reaches the first
        // component that has a public Close. If nothing has the method, First throws.
        var target = new object[] { iObj }.Concat(iObj.components).First(t => t.GetType().GetMethod(iMethod) != null);
        var m = target.GetType().GetMethod(iMethod);
        // Each parameter is parsed from the word at its position, by its declared type. Fewer
        // words than parameters throws, and extra words are ignored.
        m.Invoke(target, m.GetParameters().Select((p, i) => Parse(iArgs[i], p.ParameterType)).ToArray());
    }

    /// <summary>
    /// Enums are parsed by name and everything else by Convert.ChangeType with the invariant
    /// culture. For example, "0.25" becomes 0.25f for a float field, and "true" becomes a bool.
    /// </summary>
    static object Parse(string iValue, Type iType) =>
        iType.IsEnum ? Enum.Parse(iType, iValue) : Convert.ChangeType(iValue, iType, CultureInfo.InvariantCulture);

    static void Print()
    {
        foreach (var g in GameObject.all.Where(g => g.activeInHierarchy))
        {
            var txt = g.GetComponent<TextMeshPro>();
            var p = g.transform.position;
            // Only objects that are active in the hierarchy and carry a text or a collider are
            // printed, with their position to at most three decimals.
            if (txt != null || g.GetComponent<BoxCollider2D>() != null)
                Console.WriteLine(FormattableString.Invariant($"{g.name} ({p.x:0.###}, {p.y:0.###}): {txt?.text}"));
        }
        foreach (var type in new[] { typeof(s_SaveData), typeof(s_Player), typeof(s_Common) })
            Console.WriteLine(type.Name + ": " + string.Join(", ", type.GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.Name + " " +
                (f.GetValue(null) is Array a ? string.Join(" ", a.Cast<object>()) : f.GetValue(null)))));
        Console.WriteLine("sounds: " + string.Join(", ", AudioSource.played));
        // The sound list is cleared after printing, so each print shows only the sounds played
        // since the last print or reset.
        AudioSource.played.Clear();
        Console.WriteLine($"scene: {SceneManager.GetActiveScene().name}, quit: {Application.hasQuit}");
    }

    // The scenes, as Unity would load them: built inactive, wired, then woken.
    static void Build(string iScene)
    {
        var w = iScene.Split(' ');
        // The scene's root object takes the full scene name, for example "level Figure 2".
        var scene = new GameObject(iScene);
        scene.SetActive(false);
        Obj("Camera", scene).AddComponent<Camera>();
        Obj("Common", scene).AddComponent<s_Common>();
        var audio = Obj("Audio", scene).AddComponent<s_Audio>();
        audio.music = Obj("music", audio.gameObject).AddComponent<AudioSource>();
        // There is one AudioSource child for each TSfx field, named after the field, so
        // Find("sfx_popup") returns that effect's source.
        foreach (var f in typeof(s_Audio.TSfx).GetFields())
            f.SetValue(audio.sfx, Obj(f.Name, audio.gameObject).AddComponent<AudioSource>());
        // Each clip set gets two clips named "<field>[0]" and "<field>[1]", which is how a played
        // clip appears as "clip_task_panel[1]" in the sound log.
        foreach (var f in typeof(s_Audio.TClips).GetFields())
            f.SetValue(audio.clips, new[] { new AudioClip { name = f.Name + "[0]" }, new AudioClip { name = f.Name + "[1]" } });

        // Any first word other than "menu" or "map" is built as a level. That needs a mission name
        // as the second word, and the kind defaults to 0 when no third word is given.
        if (w[0] == "menu")
            Menu(scene);
        else if (w[0] == "map")
            Obj("GUI", scene).AddComponent<s_Map_GUI>();
        else
            Level(scene, Enum.Parse<TMission>(w[1]), w.Length > 2 ? int.Parse(w[2]) : 0);
        scene.SetActive(true);
    }

    static void Menu(GameObject iScene)
    {
        var gui = Obj("GUI", iScene).AddComponent<s_MM_GUI>();
        Obj("Fade", iScene).AddComponent<s_MM_Fade>();

        // The welcome box is 6 by 1.5 at local (0, 3), which is why the tests point at "mouse 0 3"
        // to click it.
        var welcome = Obj("Welcome", gui.gameObject, 0, 3).AddComponent<s_WelcomeMessage>();
        Box(welcome.gameObject, 6, 1.5f);
        welcome.txt0 = Text("WelcomeTxt0", welcome.gameObject, 0, 0.3f);
        welcome.txt1 = Text("WelcomeTxt1", welcome.gameObject, 0, -0.3f);
        welcome.lightObj = Obj("Light", welcome.gameObject);
        welcome.lightSpr = welcome.lightObj.AddComponent<SpriteRenderer>();
        welcome.lightObj.SetActive(false);

        var chooser = Obj("ChooseProfile", gui.gameObject).AddComponent<s_ChooseProfile>();
        gui.chooseProfile = chooser;
        // Seven lines are placed from y = 3 down to y = -3, one unit apart, so a page holds seven
        // names.
        chooser.lines = Enumerable.Range(0, 7).Select(i => Text("Line" + i, chooser.gameObject, 0, 3 - i)).ToArray();
        // The profiles bar sits at x = 3 with drag index 0. The awards bar below uses x = -5 with
        // index 1.
        var profilesBar = VerticalBar("ProfilesBar", chooser.gameObject, 3, 0);
        profilesBar.sCP = chooser;
        chooser.gameObject.SetActive(false);

        var awards = Obj("Awards", gui.gameObject).AddComponent<s_Awards>();
        awards.slotsTR = Obj("Slots", awards.gameObject).transform;
        var awardsBar = VerticalBar("AwardsBar", awards.gameObject, -5, 1);
        awardsBar.sAwards = awards;
        awards.gameObject.SetActive(false);

        var options = Obj("Options", gui.gameObject).AddComponent<s_Options>();
        var o = options.gameObject;
        options.anim = o.AddComponent<Animator>();
        options.titleTxtObj = Text("Title", o, 0, 4).gameObject;
        options.musicTxtObject = Text("MusicTxt", o, -4, 2).gameObject;
        options.sfxTxtObject = Text("SfxTxt", o, -4, 1).gameObject;
        options.tutorialTxtObject = Text("TutorialTxt", o, -4, 0).gameObject;
        options.fullscreenTxtObject = Text("FullscreenTxt", o, -4, -1).gameObject;
        options.cursorTxtObject = Text("CursorTxt", o, -4, -2).gameObject;
        // CheckBox always places its box at x = 3, so Tutorial, Fullscreen and Cursor are at y 0,
        // -1 and -2 in line with their labels.
        options.tutorial = CheckBox("Tutorial", o, 0);
        options.fullscreen = CheckBox("Fullscreen", o, -1);
        options.cursor = CheckBox("Cursor", o, -2);
        options.creditsButton = Button("Credits", o, 0, -3.5f, TButtonKind.Ok);
        foreach (int i in new[] { 0, 1 })
        {
            // Index 0 is the music bar at (1, 2) and index 1 is the sfx bar at (1, 1). The index
            // is also the bar's dragIndex.
            var bar = Obj(i == 0 ? "MusicBar" : "SfxBar", o, 1, 2 - i).AddComponent<s_TrackBar>();
            Box(bar.gameObject, 4.2f, 0.8f);
            bar.dragIndex = i;
            bar.sOptions = options;
            bar.drag = Text(bar.gameObject.name + "Handle", bar.gameObject, 0, 0).gameObject;
            bar.fx = Obj("Fx", bar.gameObject).AddComponent<ParticleSystem>();
            bar.fillTr = Obj("Fill", bar.gameObject).transform;
        }
        o.SetActive(false);
    }

    static void Level(GameObject iScene, TMission iMission, int iKind)
    {
        var opts = Obj("Level", iScene).AddComponent<s_LevelOptions>();
        opts.mission = iMission;
        opts.missionKind = iKind;
        opts.gameObject.AddComponent<s_Level>().sLevOpt = opts;

        var gui = Obj("GameGUI", iScene).AddComponent<s_Game_GUI>();
        // The level is timed when s_Player.level + 1 appears in row 0 of award2values. For
        // example, level 2 gives 3, which matches the first column.
        gui.timedLevel = Enumerable.Range(0, s_Awards.award2values.GetLength(1)).Any(i => s_Awards.award2values[0, i] == s_Player.level + 1);
        gui.panel = Obj("Panel", gui.gameObject, 0, 4);
        gui.task1TxtObj = Text("PanelTask1", gui.panel, 0, 0).gameObject;
        gui.panel.SetActive(false);
        Obj("IGM", iScene).AddComponent<s_IGM>();
        var tutorial = Obj("Tutorial", iScene).AddComponent<s_Tutorial>();
        tutorial.hint = Text("Hint", tutorial.gameObject, 0, -4).gameObject;
        tutorial.hint.SetActive(false);

        var popup = Obj("Popup", iScene).AddComponent<s_Popup>();
        popup.anim = popup.gameObject.AddComponent<Animator>();
        popup.task0txtObj = Text("PopupTask0", popup.gameObject, 0, 1).gameObject;
        popup.task1txtObj = Text("PopupTask1", popup.gameObject, 0, 0).gameObject;

        var results = Obj("Results", iScene).AddComponent<s_ResultMessage>();
        var r = results.gameObject;
        results.anim = r.AddComponent<Animator>();
        results.task0_title = Text("Task0Title", r, 0, 2).gameObject;
        results.task0_value = Text("Task0Value", r, 0, 0).gameObject;
        results.task1_title = Text("Task1Title", r, 0, 0).gameObject;
        results.task1_value = Text("Task1Value", r, 0, 0).gameObject;
        results.awardTitle = Text("AwardTitle", r, 0, 0).gameObject;
        results.buttonContinue = Button("Continue", r, 0, -4, TButtonKind.Continue);
        // Both medals share the position (3, 0).
        results.medalsObjs = new[] { Text("Medal0", r, 3, 0).gameObject, Text("Medal1", r, 3, 0).gameObject };
        r.SetActive(false);
    }

    /// <summary>A dialog as its prefab places it, with Yes, No and Ok buttons.</summary>
    static void Message(TMessageName iName)
    {
        var go = new GameObject("MessagePrefab");
        go.SetActive(false);
        var msg = go.AddComponent<s_Message>();
        msg.messageName = iName;
        msg.tr = go.transform;
        msg.anim = go.AddComponent<Animator>();
        msg.txt = go.AddComponent<TextMeshPro>();
        msg.buttonsTr = Obj("Buttons", go).transform;
        // Yes is at (-2, -2), the point the tests press to confirm a dialog. No mirrors it at x =
        // 2, and Ok sits below at (0, -3).
        Button("Yes", msg.buttonsTr.gameObject, -2, -2, TButtonKind.Yes);
        Button("No", msg.buttonsTr.gameObject, 2, -2, TButtonKind.No);
        Button("Ok", msg.buttonsTr.gameObject, 0, -3, TButtonKind.Ok);
        go.SetActive(true);
    }

    static GameObject Obj(string iName, GameObject iParent, float iX = 0, float iY = 0)
    {
        var go = new GameObject(iName);
        // The position is local to the parent, so a child of Welcome at (0, 0.3) sits relative to
        // Welcome's (0, 3).
        go.transform.parent = iParent.transform;
        go.transform.localPosition = new Vector3(iX, iY, 0);
        return go;
    }

    // Sprites (handles, marks, medals) are blank texts here, so that print shows them.
    static TextMeshPro Text(string iName, GameObject iParent, float iX, float iY) => Obj(iName, iParent, iX, iY).AddComponent<TextMeshPro>();

    static void Box(GameObject iObj, float iW, float iH) => iObj.AddComponent<BoxCollider2D>().size = new Vector2(iW, iH);

    static s_Button Button(string iName, GameObject iParent, float iX, float iY, TButtonKind iKind)
    {
        // A button is a text object carrying an s_Button and a 2 by 0.8 collider, so it both
        // prints its label and can be hit by the pointer.
        var button = Text(iName, iParent, iX, iY).gameObject.AddComponent<s_Button>();
        Box(button.gameObject, 2, 0.8f);
        button.kind = iKind;
        return button;
    }

    static s_CheckBox CheckBox(string iName, GameObject iParent, float iY)
    {
        var box = Obj(iName, iParent, 3, iY).AddComponent<s_CheckBox>();
        Box(box.gameObject, 0.8f, 0.8f);
        box.checkMark = Text(iName + "Mark", box.gameObject, 0, 0).gameObject;
        return box;
    }

    static s_VerticalTrackBar VerticalBar(string iName, GameObject iParent, float iX, int iIndex)
    {
        var bar = Obj(iName, iParent, iX, 0).AddComponent<s_VerticalTrackBar>();
        // The bar is a tall, thin 0.6 by 4.4 collider centred on y = 0 of its parent, and its
        // handle starts at its centre.
        Box(bar.gameObject, 0.6f, 4.4f);
        bar.dragIndex = iIndex;
        bar.drag = Text(iName + "Handle", bar.gameObject, 0, 0).gameObject;
        return bar;
    }
}

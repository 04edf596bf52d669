/*
 * Tests each job by feeding host commands the way a player's input would arrive, then checking
 * texts, animator states, saved files and the shared statics. Because the game keeps its state in
 * statics, the constructor resets those statics and points saves at a fresh temporary folder
 * before each test. Play runs commands in order, and each command is followed by its frames. Texts
 * are read back through Host.Find, so objects are looked up by the names the host gives them.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics, as Unity scripts do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played through the Example's host, as a player would.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    public JobTests()
    {
        // A fresh temporary folder per test keeps profile files written by one test out of
        // another's chooser list.
        Host.Start(Directory.CreateTempSubdirectory().FullName);
        // Each public static field of s_Common gets a new default of its own type: 0 for the panel
        // states and false for the flags.
        foreach (var f in typeof(s_Common).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, Activator.CreateInstance(f.FieldType));
        // -1 marks that no scrollbar is being dragged.
        s_Options.draged_object = s_ChooseProfile.draged_object = -1;
        Input.mousePosition = default;
        AudioSource.played.Clear();
        Application.hasQuit = false;
    }

    /// <summary>
    /// Each line is one host command, and each command is followed by at least one frame unless it
    /// is "frames 0".
    /// </summary>
    static void Play(params string[] iLines)
    {
        foreach (var line in iLines)
            Host.Do(line);
    }

    /// <summary>
    /// This throws when no object has that name or the object carries no text.
    /// </summary>
    static string Text(string iName) => Host.Find(iName).GetComponent<TextMeshPro>().text;

    [Fact]
    public void DialogShowsItsKindAndYesQuits()
    {
        Play("menu", "message ExitGame");
        var message = Host.Find("Message");
        Assert.Same(Host.Find("GUI").transform, message.transform.parent);
        Assert.Equal(s_Text.msg_ays_exitgame.text, Text("Message"));
        Assert.Equal(new[] { "Yes", "No", "Ok" }, new[] { Text("Yes"), Text("No"), Text("Ok") });
        Assert.Equal("msg_open_small", message.GetComponent<Animator>().state);
        Assert.Equal(1, s_Common.isMessageNow);
        // (-2, -2) is where the host places Yes.
        Play("mouse -2 -2", "down");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void OkAndCancelAreLeftToTheButtonWhichClosesTheDialog()
    {
        Play("menu", "message NoProfiles", "call Message OpenEvent");
        var message = Host.Find("Message").GetComponent<s_Message>();
        // Cancel is not handled by the dialog itself, so it reports false and leaves closing to
        // the button.
        Assert.False(message.OnClick(TButtonKind.Cancel));
        Assert.Equal("msg_open_big", message.anim.state);
        // This press lands on the Ok button, which sets the close animation state.
        Play("mouse 0 -3.6", "down");
        Assert.Equal("msg_close", message.anim.state);
        Play("call Message CloseEvent");
        Assert.Null(Host.Find("Message"));
        Assert.Equal(0, s_Common.isMessageNow);
    }

    [Fact]
    public void DeleteProfileRemovesTheSaveAndTheName()
    {
        // Empty files are enough, because the chooser takes names only from the "*.profile" file
        // names.
        File.WriteAllText(s_Player.ProfilePath("Ann"), "");
        File.WriteAllText(s_Player.ProfilePath("Bob"), "");
        // The press at (0, 3) hits the welcome box and opens the chooser before the delete dialog
        // is shown.
        Play("set s_Player.playername Ann", "menu", "mouse 0 3", "down", "message DeleteProfile", "mouse -2 -2", "down");
        Assert.False(File.Exists(s_Player.ProfilePath("Ann")));
        // Once Ann is removed, Bob is the only name left, so the second line is empty.
        Assert.Equal(new[] { "Bob", "" }, new[] { Text("Line0"), Text("Line1") });
        Assert.Equal("msg_close", Host.Find("Message").GetComponent<Animator>().state);
    }

    [Theory]
    [InlineData("IGM_ExitToMap", "map")]
    [InlineData("IGM_Replay", "level Quest")]
    [InlineData("IGM_ExitToMenu", "menu")]
    public void InGameYesLeavesTheLevel(string iKind, string iScene)
    {
        Play("level Quest", "message " + iKind, "mouse -2 -2", "down");
        Assert.Equal(iScene, SceneManager.GetActiveScene().name);
        Assert.Null(Host.Find("Message"));
    }

    [Fact]
    public void ToggledOptionsSurviveCloseIntoANewLoad()
    {
        // Tutorial starts true and fullscreen starts false; the presses at (3, 0) and (3, -1)
        // toggle them before Close.
        Play("set s_SaveData.tutorial true", "set s_SaveData.fullscreen false", "menu", "call Options SetActive true",
            "mouse 3 0", "down", "mouse 3 -1", "down", "call Options Close");
        Assert.Equal("options_hide", Host.Find("Options").GetComponent<Animator>().state);
        // The in-memory values are overwritten again so that LoadCommonData has to restore what
        // Close saved: tutorial false, fullscreen true.
        Play("set s_SaveData.tutorial true", "set s_SaveData.fullscreen false");
        s_SaveData.LoadCommonData();
        Assert.False(s_SaveData.tutorial);
        Assert.True(s_SaveData.fullscreen);
        Play("call Options OnHideEvent", "call Options SetActive true", "mouse 3 0", "down", "call Options OnHideEvent", "call Options SetActive true");
        Assert.False(Host.Find("Tutorial").GetComponent<s_CheckBox>().IsChecked);
    }

    [Fact]
    public void DraggingTheSfxHandleSetsTheVolumeWithinItsRange()
    {
        // With sfx at 0.25 the handle starts at x = -0.9045 on the sfx bar at (1, 1).
        Play("set s_SaveData.sfx 0.25", "menu", "call Options SetActive true");
        var handle = Host.Find("SfxBarHandle").transform;
        Assert.Equal(-0.9045f, handle.localPosition.x, 0.001f);
        // The drag starts on the bar and moves to x = 3, past its right end, so the handle stops
        // at 1.863 and the volume clamps to 1.
        Play("mouse 0.1 1", "down", "mouse 3 1");
        Assert.Equal(1.863f, handle.localPosition.x, 0.001f);
        Assert.Equal(1f, s_SaveData.sfx, 0.001f);
        Play("mouse -1 1");
        Assert.Equal(0f, s_SaveData.sfx, 0.001f);
        Assert.Equal(0f, Host.Find("sfx_popup").GetComponent<AudioSource>().volume, 0.001f);
        // After the release, moving the pointer no longer changes the volume.
        Play("up", "mouse 1 1");
        Assert.Equal(0f, s_SaveData.sfx, 0.001f);
        Assert.Equal(1f, handle.localScale.x);
        Assert.Contains("sfx_task_panel clip_task_panel[1]", AudioSource.played);
    }

    [Fact]
    public void ProfilesBarPagesTheNames()
    {
        // Ten names over seven lines make the last page start at index 3, so that page shows Name3
        // to Name9.
        foreach (int i in Enumerable.Range(0, 10))
            File.WriteAllText(s_Player.ProfilePath("Name" + i), "");
        Play("menu", "mouse 0 3", "down");
        Assert.Equal("Name0", Text("Line0"));
        Play("mouse 3 2.14", "down", "mouse 3 0.33");
        Assert.Equal("Name2", Text("Line0"));
        Play("mouse 3 -2");
        Assert.Equal(new[] { "Name3", "Name9" }, new[] { Text("Line0"), Text("Line6") });
    }

    [Fact]
    public void AwardsBarMovesTheSlots()
    {
        // Dragging the awards handle to the bottom moves the slots up to 10.5, and dragging it
        // back to the top returns them to 0.
        Play("menu", "call Awards SetActive true", "mouse -5 2.14", "down", "mouse -5 -2");
        var slots = Host.Find("Slots").transform;
        Assert.Equal(10.5f, slots.localPosition.y, 0.001f);
        Play("mouse -5 2.2");
        Assert.Equal(0f, slots.localPosition.y, 0.001f);
    }

    [Fact]
    public void PopupShowsTheMissionTasksAndItsFirstCloseShowsThePanel()
    {
        Play("set s_Player.level 0", "level Snowman");
        Assert.Equal(s_Text.popup_task_main[5].text, Text("PopupTask0"));
        Assert.Equal(s_Text.task1_free.text, Text("PopupTask1"));
        Assert.Equal(1, s_Common.isPopupNow);
        Play("call Popup Close");
        // State 3 means closing in s_Common's panel states; the first close also shows the game
        // panel.
        Assert.Equal(3, s_Common.isPopupNow);
        Assert.True(Host.Find("Panel").activeSelf);
        Play("call Popup HideEvent", "call Panel SetActive false", "call Popup Open false", "call Popup Close");
        Assert.False(Host.Find("Panel").activeSelf);
        Play("level Figure 2");
        Assert.Equal(s_Text.popup_task_figures[2].text, Text("PopupTask0"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OpenPopupShowsTheHintOnlyWithTheTutorialOn(bool iTutorial)
    {
        Play("set s_SaveData.tutorial " + iTutorial, "level Quest", "call Popup OpenEvent");
        // State 2 means the popup is open.
        Assert.Equal(2, s_Common.isPopupNow);
        Assert.Equal(iTutorial, Host.Find("Hint").activeSelf);
    }

    [Fact]
    public void PopupWaitsForTheStartAnimationAndStaysHiddenWhenDisabled()
    {
        // While the start animation flag is on, the popup stays hidden (state 0) and no sound
        // plays.
        Play("set s_Common.locationsStartAnimation true", "level Quest");
        Assert.Equal(0, s_Common.isPopupNow);
        Assert.Empty(AudioSource.played);
        Play("set s_Common.locationsStartAnimation false", "set s_Common.debugPopupDisabled true", "level Quest");
        Assert.False(Host.Find("Popup").activeSelf);
    }

    [Fact]
    public void CompletedRunKeepsTheBestStateAndTime()
    {
        // Level index 2 is the 1-based level 3, which is column 0 of award2values. A time of 40
        // beats 60, 80 is within 90 and 100 is within 120, so CheckForNewAwards grants the time
        // award.
        s_Player.levels[2] = 2;
        s_Player.award_LevelsTime = new[] { 50f, 80f, 100f };
        s_Player.award_Time = false;
        Play("set s_Player.level 2", "set s_Player.task1state 1", "set s_Player.levelTime 40", "set s_Player.quest_objects_max 9",
            "set s_Player.quest_objects_left 6", "level Quest", "call Results Open true");
        Assert.Equal(2, s_Player.levels[2]);
        Assert.Equal(40f, s_Player.award_LevelsTime[0]);
        Assert.True(s_Player.award_Time);
        Assert.True(File.Exists(s_Player.ProfilePath(s_Player.playername)));
        Assert.Equal("03", Text("Task0Value"));
        // The 60 is award2values[1, 0], the limit for the first timed level.
        Assert.Equal("Finish the level within 60 seconds", Text("Task1Title"));
        Assert.Equal(s_Text.result_task_uncompleted.text, Text("Task1Value"));
        Assert.True(Host.Find("Medal0").activeSelf);
        Assert.Equal(1.5f, Host.Find("Task0Value").transform.localPosition.y, 0.001f);
        Assert.Equal(3, s_Common.isPopupNow);
    }

    [Fact]
    public void FailedBossRunShowsTheBossNotDefeated()
    {
        Play("level Boss", "call Results Open false");
        Assert.Equal("", Text("Task0Title"));
        Assert.Equal(s_Text.result_boss_not_defeated.text, Text("Task1Title"));
        Assert.Equal(new Color(1f, 59 / 255f, 29 / 255f, 1f), Host.Find("Task1Title").GetComponent<TextMeshPro>().color);
        Assert.False(Host.Find("Task1Value").activeSelf);
        Assert.False(Host.Find("Medal0").activeSelf || Host.Find("Medal1").activeSelf);
    }

    [Fact]
    public void WelcomeGreetsByNameAndAClickOpensTheChooser()
    {
        Play("set s_Player.playername Ann", "menu");
        Assert.Equal("Welcome, Ann!", Text("WelcomeTxt0"));
        Assert.Equal(s_Text.MM_Welcome_message_2.text, Text("WelcomeTxt1"));
        // This welcome is created after the scene has loaded. One frame is enough to fill in its
        // greeting.
        var unlit = new GameObject("Unlit").AddComponent<s_WelcomeMessage>();
        unlit.txt0 = new GameObject("UnlitTxt0").AddComponent<TextMeshPro>();
        unlit.txt1 = new GameObject("UnlitTxt1").AddComponent<TextMeshPro>();
        Play("frames 1");
        Assert.Equal("Welcome, Ann!", Text("UnlitTxt0"));
        Play("mouse 0 3", "down");
        Assert.True(Host.Find("ChooseProfile").activeSelf);
        Assert.False(Host.Find("Welcome").activeSelf);
    }

    [Fact]
    public void HoverSoundsOnArrivalAndTheGlowFades()
    {
        // The sound plays once, on arrival; the further frames spent over the same element add
        // none.
        Play("menu", "mouse 0 3", "frames 5");
        Assert.Equal(new[] { "sfx_button_over" }, AudioSource.played);
        var light = Host.Find("Light");
        Assert.True(light.GetComponent<SpriteRenderer>().color.a > 0.45f);
        Play("mouse 5 5", "frames 13");
        Assert.False(light.activeSelf);
        // Options in state 1 (opening) blocks the pointer, so hovering no longer lights the
        // welcome box.
        Play("set s_Common.isOptionsNow 1", "mouse 0 3");
        Assert.False(light.activeSelf);
    }
}

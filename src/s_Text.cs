/*
 * Holds the game's texts as public static txt_Text and txt_Message instances, each carrying its
 * own size, alignment and wrapping. It copies them onto a TextMeshPro component or into another
 * txt_Text. The instances are shared and mutable, so GetTask1Text fills its placeholder in a fresh
 * copy. The secondary-task text depends on s_Game_GUI.instance.timedLevel, s_Player.level and
 * s_Awards.award2values.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// Every text of the game with its format, and the helpers that put them on a TextMeshPro.
/// </summary>
public static class s_Text
{
    /// <summary>
    /// The default constructor gives an empty text at size 5, centered horizontally and vertically,
    /// with no wrapping.
    /// </summary>
    public static txt_Text txt_Text_Empty = new txt_Text();

    /// <summary>
    /// txt_Message fixes size 4, centered and wrapped. The second argument is the dialog template.
    /// The optional third argument scales both axes, so 1.2f gives (1.2, 1.2), while these messages
    /// keep 1.
    /// </summary>
    public static txt_Message msg_ays_exitgame = new txt_Message("Are you sure you want to quit the game?", "small");
    public static txt_Message msg_ays_igm_map = new txt_Message("Leave the level and go back to the map?", "small");
    public static txt_Message msg_ays_igm_restart = new txt_Message("Start the level again?", "small");
    public static txt_Message msg_ays_igm_menu = new txt_Message("Leave the level and go back to the main menu?", "small");
    public static txt_Message msg_ays = new txt_Message("Are you sure you want to delete this profile?", "small");
    public static txt_Message msg_profilescount = new txt_Message("All profile slots are taken. Delete a profile first.", "big", 1.2f);
    public static txt_Message msg_profilename = new txt_Message("A profile with this name already exists.", "big", 1.2f);
    public static txt_Message msg_profileempty = new txt_Message("Please enter a name for the profile.", "big", 1.2f);
    public static txt_Message msg_noprofiles = new txt_Message("There are no profiles yet. Create one to play.", "big", 1.2f);

    public static txt_Text msg_button_yes = new txt_Text("Yes");
    public static txt_Text msg_button_no = new txt_Text("No");
    public static txt_Text msg_button_ok = new txt_Text("Ok");
    public static txt_Text msg_button_cancel = new txt_Text("Cancel");
    public static txt_Text msg_button_continue = new txt_Text("Continue");

    public static txt_Text Options_Title = new txt_Text("Options", 8f);
    /// <summary>
    /// alignmentX 0 puts these labels on the left, and alignmentY's default of 1 makes them
    /// middle-left.
    /// </summary>
    public static txt_Text Options_Music_Volume = new txt_Text("Music volume", 5f, 0);
    public static txt_Text Options_SoundFx_Volume = new txt_Text("Sound effects volume", 5f, 0);
    public static txt_Text Options_Tutorial = new txt_Text("Tutorial", 5f, 0);
    public static txt_Text Options_Fullscreen = new txt_Text("Fullscreen", 5f, 0);
    public static txt_Text Options_Cursor = new txt_Text("Game cursor", 5f, 0);
    public static txt_Text Options_Credits_button = new txt_Text("Credits");

    /// <summary>
    /// Quest, Nestlings, SeaNestlings, Fire, Boxes, Snowman, Boss.
    /// </summary>
    public static txt_Text[] popup_task_main =
    {
        new txt_Text("Find all the quest objects", 6f, 1, true),
        new txt_Text("Bring all the nestlings back to the nest", 6f, 1, true),
        new txt_Text("Save the nestlings from the sea", 6f, 1, true),
        new txt_Text("Put out all the fires", 6f, 1, true),
        new txt_Text("Collect all the boxes", 6f, 1, true),
        new txt_Text("Build the snowman", 6f, 1, true),
        new txt_Text("Defeat the boss", 6f, 1, true)
    };
    /// <summary>
    /// These are in the same order as result_task_figures, which names the same three figures.
    /// </summary>
    public static txt_Text[] popup_task_figures =
    {
        new txt_Text("Build the star figure", 6f, 1, true),
        new txt_Text("Build the tree figure", 6f, 1, true),
        new txt_Text("Build the house figure", 6f, 1, true)
    };

    /// <summary>
    /// The text is a format string: GetTask1Text fills {0} with seconds from s_Awards.award2values,
    /// so any literal brace added here must be doubled.
    /// </summary>
    public static txt_Text task1_time = new txt_Text("Finish the level within {0} seconds", 5f, 1, true);
    public static txt_Text task1_free = new txt_Text("Finish the level without losing a life", 5f, 1, true);
    /// <summary>
    /// s_Tutorial indexes this array by the int value of a TTutorialAction, so each action value it
    /// is given needs its own entry; with one entry, only value 0 resolves.
    /// </summary>
    public static txt_Text[] tutorial_hints = { new txt_Text("Read your tasks, then close this window to start.", 4f, 1, true) };

    /// <summary>
    /// Same order as popup_task_main.
    /// </summary>
    public static txt_Text[] result_tasks_main =
    {
        new txt_Text("Quest objects found:"),
        new txt_Text("Nestlings brought back:"),
        new txt_Text("Nestlings saved:"),
        new txt_Text("All the fires are out"),
        new txt_Text("Boxes collected:"),
        new txt_Text("The snowman is built"),
        new txt_Text("The boss is defeated")
    };
    public static txt_Text[] result_task_figures =
    {
        new txt_Text("The star figure is built"),
        new txt_Text("The tree figure is built"),
        new txt_Text("The house figure is built")
    };
    public static txt_Text[] result_tasks_1 = { new txt_Text("Secondary task", 4f, 1, true) };
    public static txt_Text result_task_completed = new txt_Text("completed");
    public static txt_Text result_task_uncompleted = new txt_Text("uncompleted");
    public static txt_Text result_award = new txt_Text("Awards");
    public static txt_Text result_gameover = new txt_Text("Game over", 6f);
    public static txt_Text result_boss_not_defeated = new txt_Text("The boss is not defeated", 6f);
    public static txt_Text result_button_continue = new txt_Text("Continue");

    /// <summary>
    /// {0} is the player's name.
    /// </summary>
    public static txt_Text MM_Welcome_message_1 = new txt_Text("Welcome, {0}!", 6f);
    public static txt_Text MM_Welcome_message_2 = new txt_Text("Click here to change the profile", 4f);

    /// <summary>
    /// Gives the enum value row * 3 + column for a column and row from 0 to 2, so (0, 1) gives 3
    /// and (1, 1) gives 4. This relies on the enum listing nine options three to a row from the top
    /// left, with values 0 to 8.
    /// </summary>
    public static TextAlignmentOptions Aligment(int iX, int iY)
    {
        return (TextAlignmentOptions)(iY * 3 + iX);
    }

    /// <summary>
    /// Uses the first TextMeshPro on iObj; if the object has none, the result is null and the next
    /// line throws. Every format field is overwritten, but the component's color is left as it was.
    /// </summary>
    public static void AssignText(GameObject iObj, txt_Text iTxt)
    {
        var txt = iObj.GetComponent<TextMeshPro>();
        txt.text = iTxt.text;
        txt.fontSize = iTxt.fontSize;
        txt.characterSpacing = iTxt.spacing;
        txt.lineSpacing = iTxt.leading;
        txt.alignment = Aligment(iTxt.alignmentX, iTxt.alignmentY);
        txt.enableWordWrapping = iTxt.wordWrap;
    }

    /// <summary>
    /// Writes each txt_Text field into the existing iDst, so iDst must not be null. A txt_Message's
    /// scale and template are not copied.
    /// </summary>
    public static void AssignText(ref txt_Text iDst, txt_Text iSrc)
    {
        iDst.text = iSrc.text;
        iDst.fontSize = iSrc.fontSize;
        iDst.spacing = iSrc.spacing;
        iDst.leading = iSrc.leading;
        iDst.alignmentX = iSrc.alignmentX;
        iDst.alignmentY = iSrc.alignmentY;
        iDst.wordWrap = iSrc.wordWrap;
    }

    /// <summary>
    /// The level's secondary task; on a timed level it names the time to beat from
    /// s_Awards.award2values.
    /// </summary>
    public static txt_Text GetTask1Text()
    {
        // Each column pairs a row 0 value, compared with s_Player.level + 1, with a row 1 value
        // that goes into {0}. For example, if s_Player.level is 2 and a column holds 3 above 45,
        // the text reads "Finish the level within 45 seconds". The first matching column wins. A
        // non-timed level, or no match, falls through to task1_free.
        if (s_Game_GUI.instance.timedLevel)
            for (int ind = 0, inds = s_Awards.award2values.GetLength(1); ind < inds; ind++)
                if (s_Awards.award2values[0, ind] == s_Player.level + 1)
                {
                    // A new instance keeps the shared task1_time text with its {0} intact for
                    // later calls.
                    txt_Text task = new txt_Text();
                    AssignText(ref task, task1_time);
                    task.text = string.Format(task1_time.text, s_Awards.award2values[1, ind]);
                    return task;
                }

        // Returns the shared instance itself, not a copy, so a caller that edits it changes it
        // everywhere.
        return task1_free;
    }
}

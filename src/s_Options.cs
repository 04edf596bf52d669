/*
 * Runs the options panel. On activation it loads the tutorial, fullscreen and cursor check boxes
 * from s_SaveData, and on Close it writes them back and saves both the player and the common data.
 * The show and hide animations drive s_Common.isOptionsNow: 1 while animating, 2 once shown, 0
 * after OnHideEvent deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class s_Options : MonoBehaviour
{
    public static s_Options instance;

    public Animator anim;

    public s_CheckBox tutorial;
    public s_CheckBox fullscreen;
    public s_CheckBox cursor;

    public GameObject titleTxtObj;
    public GameObject musicTxtObject;
    public GameObject sfxTxtObject;
    public GameObject tutorialTxtObject;
    public GameObject fullscreenTxtObject;
    public GameObject cursorTxtObject;

    public s_Button creditsButton;

    /// <summary>
    /// Holds the dragIndex of the volume track bar that is being dragged, or -1 when none is.
    /// s_TrackBar sets it on mouse down and clears it on mouse up.
    /// </summary>
    [HideInInspector]
    public static int draged_object = -1;

    void Start()
    {
        instance = this;

        s_Text.AssignText(titleTxtObj, s_Text.Options_Title);
        s_Text.AssignText(musicTxtObject, s_Text.Options_Music_Volume);
        s_Text.AssignText(sfxTxtObject, s_Text.Options_SoundFx_Volume);
        s_Text.AssignText(tutorialTxtObject, s_Text.Options_Tutorial);
        s_Text.AssignText(fullscreenTxtObject, s_Text.Options_Fullscreen);
        s_Text.AssignText(cursorTxtObject, s_Text.Options_Cursor);

        creditsButton.AssignButton(s_Text.Options_Credits_button, gameObject);
    }

    /// <summary>
    /// OnEnable runs on every activation, so the check boxes reread the saved values each time the
    /// panel opens. Any unsaved toggles from an earlier cancelled view are discarded.
    /// </summary>
    void OnEnable()
    {
        tutorial.IsChecked = s_SaveData.tutorial;
        fullscreen.IsChecked = s_SaveData.fullscreen;
        cursor.IsChecked = s_SaveData.cursor;

        s_Common.isOptionsNow = 1;

        anim.Play("options_show");
    }

    public void OnShowEvent()
    {
        s_Common.isOptionsNow = 2;
    }

    public void OnHideEvent()
    {
        gameObject.SetActive(false);
        s_Common.isOptionsNow = 0;
    }

    public void Close()
    {
        s_SaveData.tutorial = tutorial.IsChecked;
        s_SaveData.fullscreen = fullscreen.IsChecked;
        s_SaveData.cursor = cursor.IsChecked;

        s_Player.Save();
        s_SaveData.SaveCommonData();

        // Sets the flag back to 1 to mark the hide animation as running. OnHideEvent then drops it
        // to 0.
        s_Common.isOptionsNow = 1;

        anim.Play("options_hide");
    }
}

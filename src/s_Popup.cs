/*
 * Shows the level's task popup: a main-task line chosen by mission type and a second-task line
 * from s_Text.GetTask1Text. s_Common.isPopupNow tracks its state: 1 while showing, 2 once shown, 3
 * while hiding and 0 when hidden or disabled. Start opens it at once unless a locations start
 * animation is pending.
 */
using UnityEngine;

public class s_Popup : MonoBehaviour
{
    public static s_Popup instance = null;

    public Animator anim;

    public GameObject task0txtObj;
    public GameObject task1txtObj;
    public bool first = true;

    public void Start()
    {
        instance = this;

        UpdateText();

        if (!s_Common.locationsStartAnimation)
        {
            Open(true);
        }
    }

    /// <summary>
    /// iFirst records whether this is the opening showing. Close uses it to reveal the game panel
    /// once. When the debug switch disables popups, the popup is hidden and the flag set to 0, so
    /// any later close logic is skipped.
    /// </summary>
    public void Open(bool iFirst)
    {
        if (!s_Common.debugPopupDisabled)
        {
            first = iFirst;
            gameObject.SetActive(true);
            anim.Play("Popup_show");
            // Advances the animator by one frame now, so the first pose of Popup_show is applied
            // before the popup is drawn at its previous pose.
            anim.Update(Time.deltaTime);
            s_Common.isPopupNow = 1;
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_popup, s_Audio.instance.clips.clip_popup[0]);
        }
        else
        {
            gameObject.SetActive(false);
            s_Common.isPopupNow = 0;
        }
    }

    public void Close()
    {
        anim.Play("Popup_hide");
        s_Common.isPopupNow = 3;
        if (first)
        {
            s_Game_GUI.instance.ShowPanel();
        }
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_popup, s_Audio.instance.clips.clip_popup[1]);
    }

    /// <summary>
    /// Besides marking the popup as fully shown, this lets the tutorial react to the popup having
    /// opened.
    /// </summary>
    public void OpenEvent()
    {
        s_Common.isPopupNow = 2;
        s_Tutorial.CheckForTutorialAction(TTutorialAction.PopupOpened);
    }

    public void HideEvent()
    {
        gameObject.SetActive(false);
        s_Common.isPopupNow = 0;
    }

    /// <summary>
    /// The mission-to-index map is not in declaration order: Boss uses entry 6 and Snowman entry 5.
    /// Figure missions index a separate table by missionKind. Other mission values leave the
    /// main-task text unchanged.
    /// </summary>
    void UpdateText()
    {
        var opts = s_LevelOptions.instance;

        if (opts.mission == TMission.Quest)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_main[0]);
        else if (opts.mission == TMission.Nestlings)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_main[1]);
        else if (opts.mission == TMission.SeaNestlings)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_main[2]);
        else if (opts.mission == TMission.Fire)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_main[3]);
        else if (opts.mission == TMission.Boxes)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_main[4]);
        else if (opts.mission == TMission.Boss)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_main[6]);
        else if (opts.mission == TMission.Snowman)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_main[5]);
        else if (opts.mission == TMission.Figure)
            s_Text.AssignText(task0txtObj, s_Text.popup_task_figures[opts.missionKind]);

        s_Text.AssignText(task1txtObj, s_Text.GetTask1Text());
    }
}

/*
 * Shows the end-of-level results panel for a completed or failed level and records the outcome
 * first. On completion it raises the level's stored task1state to the best achieved, lowers
 * matching best times for timed levels, checks awards, and saves in either case. It then fills the
 * task, value and award texts by mission and outcome, and stacks them vertically by their measured
 * heights. Finally it closes any popup and plays the show animation. isResultMessageNow goes to 1
 * in Open and 2 in OpenEvent. The sound methods read task1state and the stored outcome.
 */
using UnityEngine;
using TMPro;

public class s_ResultMessage : MonoBehaviour
{
    public GameObject task0_title;
    public GameObject task0_value;
    public GameObject task1_title;
    public GameObject task1_value;
    public GameObject awardTitle;

    public s_Button buttonContinue;
    public GameObject[] medalsObjs;

    public Animator anim;

    private bool completed = false;

    /// <summary>
    /// iCompleted decides whether progress and awards are recorded and whether the success or
    /// failure layout is used.
    /// </summary>
    public void Open(bool iCompleted)
    {
        s_Audio.instance.StopAllLoopedSounds();

        gameObject.SetActive(true);

        completed = iCompleted;

        if (completed)
        {
            s_Game_GUI.instance.UpdatePanelTask1(true);

            // Keeps the higher of the stored and current task1state, so replaying a level never
            // lowers its saved result.
            if (s_Player.levels[s_Player.level] < s_Player.task1state)
            {
                s_Player.levels[s_Player.level] = s_Player.task1state;
            }

            if (s_Game_GUI.instance.timedLevel)
            {
                // Row 0 of award2values holds 1-based level numbers. For 0-based level 4, any
                // column holding 5 has its best time in award_LevelsTime lowered to levelTime when
                // the new time is smaller.
                for (int ind = 0, inds = s_Awards.award2values.GetLength(1); ind < inds; ind++)
                    if (s_Awards.award2values[0, ind] == s_Player.level + 1 && s_Player.award_LevelsTime[ind] > s_Player.levelTime)
                        s_Player.award_LevelsTime[ind] = s_Player.levelTime;
            }

            s_Awards.CheckForNewAwards(null);
        }

        s_Player.Save();

        s_Level level = s_Level.instance;
        s_LevelOptions opts = s_LevelOptions.instance;

        string questObjFormat;

        // The count is padded to two digits only when the maximum fits in one digit. Max 5 with 2
        // left gives "03"; max 12 with 9 left gives "3", unpadded.
        int collectedQuestObjects = s_Player.quest_objects_max - s_Player.quest_objects_left;

        if (s_Player.quest_objects_max <= 9)
            questObjFormat = "0" + collectedQuestObjects.ToString();
        else
            questObjFormat = collectedQuestObjects.ToString();

        buttonContinue.AssignButton(s_Text.result_button_continue, gameObject);

        // Uses the same mission-to-index map as the popup, with Boss at 6 and Snowman at 5. Fire,
        // Boss, Snowman and Figure show no count.
        if (opts.mission == TMission.Quest)
        {
            s_Text.AssignText(task0_title, s_Text.result_tasks_main[0]);
            task0_value.GetComponent<TextMeshPro>().text = questObjFormat;
        }
        else if (opts.mission == TMission.Nestlings)
        {
            s_Text.AssignText(task0_title, s_Text.result_tasks_main[1]);
            task0_value.GetComponent<TextMeshPro>().text = questObjFormat;
        }
        else if (opts.mission == TMission.SeaNestlings)
        {
            s_Text.AssignText(task0_title, s_Text.result_tasks_main[2]);
            task0_value.GetComponent<TextMeshPro>().text = questObjFormat;
        }
        else if (opts.mission == TMission.Fire)
        {
            s_Text.AssignText(task0_title, s_Text.result_tasks_main[3]);
            task0_value.GetComponent<TextMeshPro>().text = "";
        }
        else if (opts.mission == TMission.Boxes)
        {
            s_Text.AssignText(task0_title, s_Text.result_tasks_main[4]);
            task0_value.GetComponent<TextMeshPro>().text = questObjFormat;
        }
        else if (opts.mission == TMission.Boss)
        {
            s_Text.AssignText(task0_title, s_Text.result_tasks_main[6]);
            task0_value.GetComponent<TextMeshPro>().text = "";
        }
        else if (opts.mission == TMission.Snowman)
        {
            s_Text.AssignText(task0_title, s_Text.result_tasks_main[5]);
            task0_value.GetComponent<TextMeshPro>().text = "";
        }
        else if (opts.mission == TMission.Figure)
        {
            s_Text.AssignText(task0_title, s_Text.result_task_figures[opts.missionKind]);
            task0_value.GetComponent<TextMeshPro>().text = "";
        }

        if (completed)
        {
            // Takes its formatting from result_tasks_1[0] but its wording from GetTask1Text. The
            // title therefore matches the popup's second task while keeping the results style.
            txt_Text task1 = new txt_Text();
            s_Text.AssignText(ref task1, s_Text.result_tasks_1[0]);
            task1.text = s_Text.GetTask1Text().text;
            s_Text.AssignText(task1_title, task1);

            s_Text.AssignText(awardTitle, s_Text.result_award);

            // A task1state of 1 is shown as not done, with the grey text and medal 0. Any other
            // value is shown as done, with green text and medal 1.
            if (s_Player.task1state == 1)
            {
                s_Text.AssignText(task1_value, s_Text.result_task_uncompleted);
                Color c;
                if (ColorUtility.TryParseHtmlString("#615454FF", out c)) task1_value.GetComponent<TextMeshPro>().color = c;
                medalsObjs[0].SetActive(true);
                medalsObjs[1].SetActive(false);
            }
            else
            {
                s_Text.AssignText(task1_value, s_Text.result_task_completed);
                Color c;
                if (ColorUtility.TryParseHtmlString("#A1FF00FF", out c)) task1_value.GetComponent<TextMeshPro>().color = c;
                medalsObjs[0].SetActive(false);
                medalsObjs[1].SetActive(true);
            }
        }
        else
        {
            s_Text.AssignText(task1_title, s_Text.txt_Text_Empty);

            // A failed Boss level clears the main-task title and shows the boss message in the
            // task-1 slot. Other failures show the game-over text there. This check reads the
            // mission through s_Level, not through opts.
            if (level.sLevOpt.mission == TMission.Boss)
            {
                s_Text.AssignText(task0_title, s_Text.txt_Text_Empty);
                s_Text.AssignText(task1_title, s_Text.result_boss_not_defeated);
            }
            else
            {
                s_Text.AssignText(task1_title, s_Text.result_gameover);
            }

            s_Text.AssignText(awardTitle, s_Text.txt_Text_Empty);
            medalsObjs[0].SetActive(false);
            medalsObjs[1].SetActive(false);

            Color c;
            if (ColorUtility.TryParseHtmlString("#FF3B1DFF", out c)) task1_title.GetComponent<TextMeshPro>().color = c;
            task1_value.SetActive(false);
        }

        s_Common.isResultMessageNow = 1;

        // Each block is placed at currY and then currY drops by the block's rendered height. A
        // title and its value sit flush, and each pair is followed by a 0.3 gap. Starting at y 2
        // with a 0.5 title and a 0.4 value gives the value at 1.5 and the next title at 0.8.
        float marginBetweenBlocks = 0.3f;
        float textHeight;
        float currY = task0_title.transform.localPosition.y;

        task0_title.transform.localPosition = new Vector3(0f, currY, 0f);

        var task0TitleTxt = task0_title.GetComponent<TextMeshPro>();
        // ForceMeshUpdate rebuilds the text mesh now, so bounds reflects the text just assigned
        // this frame rather than the old text.
        task0TitleTxt.ForceMeshUpdate();
        textHeight = task0TitleTxt.bounds.size.y * task0TitleTxt.rectTransform.localScale.y;
        currY -= textHeight;

        task0_value.transform.localPosition = new Vector3(0f, currY, 0f);

        var task0ValueTxt = task0_value.GetComponent<TextMeshPro>();
        task0ValueTxt.ForceMeshUpdate();
        textHeight = task0ValueTxt.bounds.size.y * task0ValueTxt.rectTransform.localScale.y;
        currY -= textHeight + marginBetweenBlocks;

        task1_title.transform.localPosition = new Vector3(0f, currY, 0f);

        var task1TitleTxt = task1_title.GetComponent<TextMeshPro>();
        task1TitleTxt.ForceMeshUpdate();
        textHeight = task1TitleTxt.bounds.size.y * task1TitleTxt.rectTransform.localScale.y;
        currY -= textHeight;

        task1_value.transform.localPosition = new Vector3(0f, currY, 0f);

        var task1ValueTxt = task1_value.GetComponent<TextMeshPro>();
        task1ValueTxt.ForceMeshUpdate();
        textHeight = task1ValueTxt.bounds.size.y * task1ValueTxt.rectTransform.localScale.y;
        currY -= textHeight + marginBetweenBlocks;

        awardTitle.transform.localPosition = new Vector3(0f, currY, 0f);

        var awardTitleTxt = awardTitle.GetComponent<TextMeshPro>();
        awardTitleTxt.ForceMeshUpdate();
        // The award title's height adds 0.2 to its unscaled bounds instead of multiplying by its
        // scale as the other blocks do.
        textHeight = awardTitleTxt.bounds.size.y + 0.2f;
        currY -= textHeight + marginBetweenBlocks;

        // A popup that is still showing is closed first, so it does not overlap the results.
        if (s_Common.isPopupNow > 0)
        {
            s_Popup.instance.Close();
        }

        anim.Play("results_show");
        anim.Update(Time.deltaTime);
    }

    public void OpenEvent()
    {
        s_Common.isResultMessageNow = 2;
    }

    public void PlayStringSound()
    {
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_result_string);
    }

    /// <summary>
    /// Only task1state 2 gets the success clip. Any other value, 1 included, gets the second clip.
    /// </summary>
    public void PlayTaskSound()
    {
        if (s_Player.task1state == 2)
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_result_task, s_Audio.instance.clips.clip_result_task[0]);
        else
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_result_task, s_Audio.instance.clips.clip_result_task[1]);
    }

    public void PlayFinishSound()
    {
        if (completed)
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_finishlevel, s_Audio.instance.clips.clip_finishlevel[0]);
        else
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_finishlevel, s_Audio.instance.clips.clip_finishlevel[1]);
    }
}

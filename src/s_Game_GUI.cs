using UnityEngine;

/// <summary>
/// The level's game panel, which shows the secondary task.
/// </summary>
public class s_Game_GUI : MonoBehaviour
{
    public static s_Game_GUI instance = null;

    public bool timedLevel = false;
    public GameObject panel;
    public GameObject task1TxtObj;

    void Awake()
    {
        instance = this;
    }

    public void ShowPanel()
    {
        panel.SetActive(true);
        UpdatePanelTask1(false);
    }

    /// <summary>
    /// Shows the secondary task, and once the level is finished whether it was done.
    /// </summary>
    public void UpdatePanelTask1(bool iFinished)
    {
        if (!iFinished)
            s_Text.AssignText(task1TxtObj, s_Text.GetTask1Text());
        else if (s_Player.task1state == 1)
            s_Text.AssignText(task1TxtObj, s_Text.result_task_uncompleted);
        else
            s_Text.AssignText(task1TxtObj, s_Text.result_task_completed);
    }
}

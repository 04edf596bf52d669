using UnityEngine;

/// <summary>
/// Awards panel. award2values row 0 holds the 1-based numbers of the timed levels and row 1 the
/// time to beat on each, in seconds.
/// </summary>
public class s_Awards : MonoBehaviour
{
    public static int[,] award2values = { { 3, 6, 9 }, { 60, 90, 120 } };

    public Transform slotsTR;

    /// <summary>
    /// Grants the time award once the best time on every timed level is within its limit, and then
    /// shows iNotice when one is given.
    /// </summary>
    public static void CheckForNewAwards(GameObject iNotice)
    {
        if (s_Player.award_Time)
            return;

        for (int ind = 0, inds = award2values.GetLength(1); ind < inds; ind++)
            if (s_Player.award_LevelsTime[ind] > award2values[1, ind])
                return;

        s_Player.award_Time = true;
        if (iNotice != null)
            iNotice.SetActive(true);
    }
}

using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The current profile's progress; Save writes it to the profile's file under
/// Application.persistentDataPath.
/// </summary>
public static class s_Player
{
    public static string playername = "Player";
    public static int level = 0;
    public static int[] levels = new int[30];
    public static int task1state = 0;
    public static float levelTime = 0f;
    public static int quest_objects_max = 0;
    public static int quest_objects_left = 0;

    /// <summary>
    /// Best time on each level of s_Awards.award2values, by column.
    /// </summary>
    public static float[] award_LevelsTime = Enumerable.Repeat(float.MaxValue, s_Awards.award2values.GetLength(1)).ToArray();
    public static bool award_Time = false;

    public static string ProfilePath(string iName)
    {
        return Path.Combine(Application.persistentDataPath, iName + ".profile");
    }

    public static void Save()
    {
        File.WriteAllLines(ProfilePath(playername), new[] { string.Join(" ", levels),
            string.Join(" ", award_LevelsTime.Select(t => t.ToString(CultureInfo.InvariantCulture))), award_Time.ToString() });
    }
}

/*
 * Keeps the settings common to all profiles in static fields, filled from common.txt the first
 * time the class is used and written back only when SaveCommonData is called; if the file does not
 * exist, the field defaults stay.
 */
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Settings shared by all profiles, kept in a file under Application.persistentDataPath and read
/// back when a run starts.
/// </summary>
public static class s_SaveData
{
    public static bool tutorial = true;
    public static bool fullscreen = false;
    public static bool cursor = true;
    public static float music = 1f;
    public static float sfx = 1f;

    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "common.txt"); }
    }

    static s_SaveData()
    {
        LoadCommonData();
    }

    public static void LoadCommonData()
    {
        if (!File.Exists(FilePath))
            return;

        // The line order must match SaveCommonData: tutorial, fullscreen, cursor, music, sfx.
        // bool.Parse reads the True or False that bool.ToString writes, and a file with fewer than
        // five lines throws here.
        var values = File.ReadAllLines(FilePath);
        tutorial = bool.Parse(values[0]);
        fullscreen = bool.Parse(values[1]);
        cursor = bool.Parse(values[2]);
        // Using the invariant culture on both the read and the write keeps 0.5 from being written
        // as 0,5 under some locales.
        music = float.Parse(values[3], CultureInfo.InvariantCulture);
        sfx = float.Parse(values[4], CultureInfo.InvariantCulture);
    }

    public static void SaveCommonData()
    {
        File.WriteAllLines(FilePath, new[] { tutorial.ToString(), fullscreen.ToString(), cursor.ToString(),
            music.ToString(CultureInfo.InvariantCulture), sfx.ToString(CultureInfo.InvariantCulture) });
    }
}

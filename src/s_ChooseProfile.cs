using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using TMPro;

/// <summary>
/// Profile chooser: the saved profiles' names, shown a page of lines at a time.
/// </summary>
public class s_ChooseProfile : MonoBehaviour
{
    public static s_ChooseProfile instance = null;

    /// <summary>
    /// Index of the scrollbar being dragged, -1 when none.
    /// </summary>
    public static int draged_object = -1;

    public List<string> names = new List<string>();
    public TextMeshPro[] lines;

    void Awake()
    {
        instance = this;
        names = Directory.GetFiles(Application.persistentDataPath, "*.profile").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToList();
    }

    public void Open()
    {
        gameObject.SetActive(true);
        UpdatePageLines(0);
    }

    /// <summary>
    /// Writes the names from iFirst on into the lines; lines past the last name stay empty.
    /// </summary>
    public void UpdatePageLines(int iFirst)
    {
        for (int ind = 0; ind < lines.Length; ind++)
            lines[ind].text = iFirst + ind < names.Count ? names[iFirst + ind] : "";
    }

    public void DoDeleteCurrent()
    {
        File.Delete(s_Player.ProfilePath(s_Player.playername));
        names.Remove(s_Player.playername);
        UpdatePageLines(0);
    }
}

using UnityEngine;

/// <summary>
/// The level's mission; missionKind picks the figure of a Figure mission.
/// </summary>
public class s_LevelOptions : MonoBehaviour
{
    public static s_LevelOptions instance = null;

    public TMission mission;
    public int missionKind = 0;

    void Awake()
    {
        instance = this;
    }
}

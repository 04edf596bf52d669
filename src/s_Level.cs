/*
 * The level's root, registered as the shared instance, holding its options.
 */
using UnityEngine;

public class s_Level : MonoBehaviour
{
    public static s_Level instance = null;

    public s_LevelOptions sLevOpt;

    void Awake()
    {
        instance = this;
    }
}

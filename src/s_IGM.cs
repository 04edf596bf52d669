using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The in-game menu's ways out of a level.
/// </summary>
public class s_IGM : MonoBehaviour
{
    public static s_IGM instance = null;

    void Awake()
    {
        instance = this;
    }

    public void Map()
    {
        SceneManager.LoadScene("map");
    }

    public void Replay()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Menu()
    {
        SceneManager.LoadScene("menu");
    }
}

using UnityEngine;

/// <summary>
/// A checkbox whose check mark shows its value.
/// </summary>
public class s_CheckBox : MonoBehaviour
{
    public GameObject checkMark;

    public bool IsChecked
    {
        get { return checkMark.activeSelf; }
        set { checkMark.SetActive(value); }
    }

    public void OnClick()
    {
        IsChecked = !IsChecked;
    }
}

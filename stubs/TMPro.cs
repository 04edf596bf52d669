// Stand-in for TextMesh Pro, which can't be had here: a text that is kept, not drawn, with only the
// members that the game's scripts call. It is not TextMesh Pro's code.
using UnityEngine;

namespace TMPro
{
    /// <summary>Three to a row, from the top left.</summary>
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public class TextMeshPro : Component
    {
        public string text = "";
        public float fontSize = 5f, characterSpacing, lineSpacing;
        public TextAlignmentOptions alignment;
        public bool enableWordWrapping;
        public Color color = new Color(1, 1, 1, 1);
        public Bounds bounds;
        public Transform rectTransform => transform;

        // Each line of text is fontSize / 10 units high.
        public void ForceMeshUpdate() => bounds.size = new Vector3(0, text == "" ? 0 : text.Split('\n').Length * fontSize / 10f, 0);
    }
}

/*
 * Drives a horizontal volume slider: dragIndex 0 controls s_SaveData.music and 1 controls
 * s_SaveData.sfx. Start places the handle from the saved volume. UpdateMouse claims the drag
 * through the shared s_Options.draged_object and moves the handle, and Update releases the drag on
 * mouse up. Each handle move recomputes the normalised volume, resizes the fill bar and particle
 * effect, and tells s_Audio to reapply volumes.
 */
using UnityEngine;

public class s_TrackBar : MonoBehaviour
{
    public GameObject drag;
    public ParticleSystem fx;
    public Transform fillTr;

    public TRange dragRange = new TRange(-1.827f, 1.863f);
    public TRange fillRange = new TRange(-2.03f, 2.03f);
    float fillLength;
    float dragLength;

    public int dragIndex = -1;

    Transform trDrag;
    Transform trFx;

    public s_Options sOptions;

    /// <summary>
    /// The handle sits at dragRange.Min plus the volume times dragLength, where dragLength is 3.69.
    /// A music volume of 0.5 gives -1.827 + 1.845 = 0.018.
    /// </summary>
    void Start()
    {
        trDrag = drag.transform;
        trFx = fx.transform;
        
        fillLength = fillRange.Max - fillRange.Min;
        dragLength = dragRange.Max - dragRange.Min;

        switch (dragIndex)
        {
            case 0: {
                    float posX = dragRange.Min + s_SaveData.music * dragLength;
                    trDrag.localPosition = new Vector3(posX, trDrag.localPosition.y, trDrag.localPosition.z); }
                break;

            case 1: {
                    float posX = dragRange.Min + s_SaveData.sfx * dragLength;
                    trDrag.localPosition = new Vector3(posX, trDrag.localPosition.y, trDrag.localPosition.z);
                }
                break;
        }

        UpdateDrag();
    }

    public void UpdateMouse(Vector3 v)
    {
        // The press claims this bar as the one being dragged and shrinks its handle. On later
        // frames, only the bar whose index matches the claim follows the pointer.
        if (Input.GetMouseButtonDown(0))
        {
            s_Options.draged_object = dragIndex;
            trDrag.localScale = new Vector3(0.9f, 0.9f, 1f);
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
        }
        else
        {
            if (s_Options.draged_object == dragIndex)
                UpdatePos(v);

            // When the game is paused, the time scale is near zero, so the effect is stepped with
            // unscaled time to keep it animating.
            if (Time.timeScale < 0.01f)
                fx.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }

    void Update()
    {
        // Every bar runs this check, but the first one to run resets the claim to -1. The sfx
        // preview clip therefore plays once, when the released bar was the sfx bar.
        if (Input.GetMouseButtonUp(0))
        {
            if (s_Options.draged_object == 1)
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_task_panel, s_Audio.instance.clips.clip_task_panel[1]);

            trDrag.localScale = new Vector3(1f, 1f, 1f);
            s_Options.draged_object = -1;
        }
    }

    void UpdatePos(Vector3 pos)
    {
        // Only the world x follows the pointer. The local x is then clamped to dragRange, so the
        // handle cannot pass either end.
        trDrag.position = new Vector3(pos.x, trDrag.position.y, trDrag.position.z);

        var locPos = trDrag.localPosition;

        if (locPos.x < dragRange.Min)
            trDrag.localPosition = new Vector3(dragRange.Min, locPos.y, locPos.z);
        else if (locPos.x > dragRange.Max)
            trDrag.localPosition = new Vector3(dragRange.Max, locPos.y, locPos.z);

        UpdateDrag();
    }

    void UpdateDrag()
    {
        switch (dragIndex)
        {
            case 0: {
                    // dragX runs 0 to 1 across the handle range and becomes the saved volume.
                    // fillX measures the same position against the wider fill range and is used as
                    // a scale. At Max, dragX is 1 and fillX is (1.863+2.03)/4.06 ≈ 0.959; at Min,
                    // dragX is 0 and fillX is about 0.05.
                    float dragX = (trDrag.localPosition.x - dragRange.Min) / dragLength;
                    float fillX = (trDrag.localPosition.x - fillRange.Min) / fillLength;
                    s_SaveData.music = dragX;
                    UpdateFx(trDrag.localPosition.x, fillX);
                    UpdateFill(trDrag.localPosition.x, fillX);
                    s_Audio.instance.UpdateVolume();
                } break;

            case 1: {
                    float dragX = (trDrag.localPosition.x - dragRange.Min) / dragLength;
                    float fillX = (trDrag.localPosition.x - fillRange.Min) / fillLength;
                    s_SaveData.sfx = dragX;
                    UpdateFx(trDrag.localPosition.x, fillX);
                    UpdateFill(trDrag.localPosition.x, fillX);
                    s_Audio.instance.UpdateVolume();
                }
                break;
        }
    }

    void UpdateFx(float x, float scale)
    {
        float posX = (x - dragLength / 2f) / 2f;
        trFx.localPosition = new Vector3(posX, trFx.localPosition.y, trFx.localPosition.z);
        trFx.localScale = new Vector3(scale, 1f, 1f);
    }

    /// <summary>
    /// Shifts the fill by half of x's offset from fillLength/2, plus 0.02, while scaling it by the
    /// fraction. At x 1.863, posX = 0.02 + (1.863-2.03)/2 ≈ -0.064.
    /// </summary>
    void UpdateFill(float x, float scale)
    {
        float posX = 0.02f + ((x - fillLength / 2f) / 2f);
        fillTr.localPosition = new Vector3(posX, fillTr.localPosition.y, fillTr.localPosition.z);
        fillTr.localScale = new Vector3(scale, 1f, 1f);
    }
}

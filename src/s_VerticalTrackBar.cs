/*
 * Drives a vertical scroll handle shared by two screens: dragIndex 0 scrolls the profile name list
 * in s_ChooseProfile and 1 scrolls the awards slot container in s_Awards. Init puts the handle at
 * the top of its range and applies that position. Dragging follows the pointer's y, clamps it, and
 * maps the position to a list offset or a container height. The drag claim lives in
 * s_ChooseProfile.draged_object and is cleared on mouse up.
 */
using UnityEngine;

public class s_VerticalTrackBar : MonoBehaviour
{
    public GameObject drag;

    public TRange dragRange = new TRange(-1.48f, 2.14f);

    float dragLength;

    public int dragIndex = -1;

    Transform trDrag;

    public s_ChooseProfile sCP;
    public s_Awards sAwards;

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Public so that the handle can be returned to the top and the view reset after Start. Both
    /// indices start at dragRange.Max, which maps to offset 0.
    /// </summary>
    public void Init()
    {
        trDrag = drag.transform;

        dragLength = dragRange.Max - dragRange.Min;

        switch (dragIndex)
        {
            case 0:
                {
                    trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Max, trDrag.localPosition.z);
                }
                break;

            case 1:
                {
                    trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Max, trDrag.localPosition.z);
                }
                break;
        }

        UpdateDrag();
    }

    public void UpdateMouse(Vector3 v)
    {
        if (Input.GetMouseButtonDown(0))
        {
            s_ChooseProfile.draged_object = dragIndex;
            trDrag.localScale = new Vector3(0.9f, 0.9f, 1f);
            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
        }
        else
        {
            if (s_ChooseProfile.draged_object == dragIndex)
                UpdatePos(v);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            trDrag.localScale = new Vector3(1f, 1f, 1f);
            s_ChooseProfile.draged_object = -1;
        }
    }

    void UpdatePos(Vector3 pos)
    {
        // Copies the pointer's world y and z onto the handle, then clamps the local y to
        // dragRange.
        trDrag.position = new Vector3(trDrag.position.x, pos.y, pos.z);

        var locPos = trDrag.localPosition;

        if (locPos.y < dragRange.Min)
            trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Min, locPos.z);
        else if (locPos.y > dragRange.Max)
            trDrag.localPosition = new Vector3(trDrag.localPosition.x, dragRange.Max, locPos.z);

        UpdateDrag();
    }

    void UpdateDrag()
    {
        switch (dragIndex)
        {
            case 0: 
                {
                    // Scrolling applies only when there are more than seven names, so seven
                    // appears to be the number of visible lines. The top of the track maps to
                    // first row 0 and the bottom to namesCount-7. With 12 names and the handle
                    // centred, dragY is 0.5 and RoundToInt(2.5) gives 2, since halves round to
                    // even.
                    int namesCount = sCP.names.Count;
                    if (namesCount > 7)
                    {
                        float dragY = 1.0f - (trDrag.localPosition.y - dragRange.Min) / dragLength;
                        int nameId = Mathf.RoundToInt(dragY * (namesCount - 7));
                        if (nameId < 0) nameId = 0;
                        if (nameId > namesCount - 7) nameId = namesCount - 7;
                        sCP.UpdatePageLines(nameId);
                    }
                }
                break;

            case 1:
                {
                    // Maps the handle from top to bottom onto a slot container y from 0 to 10.5.
                    // The track length here is 3.62.
                    float dragY = (1f - (trDrag.localPosition.y - dragRange.Min) / dragLength) * 10.5f;

                    Vector3 slotsLP = sAwards.slotsTR.localPosition;
                    sAwards.slotsTR.localPosition = new Vector3(slotsLP.x, dragY, slotsLP.z);
                }
                break;
        }


    }

}

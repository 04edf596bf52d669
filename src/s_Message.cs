/*
 * Shows one modal confirmation or notice box, chosen by messageName, and routes its button presses
 * to the game action that message stands for. Start stores the object as the static instance and
 * calls Open. Open parents the box under whichever GUI singleton exists, loads the text for
 * messageName, labels the child buttons and plays the open animation. The shared
 * s_Common.isMessageNow flag goes to 1 in Open, to 2 in OpenEvent and back to 0 in CloseEvent,
 * which also destroys the object; Close only starts the close animation.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Xml.Serialization;
using TMPro;

public class s_Message : MonoBehaviour
{
    public static s_Message instance = null;

    public Animator anim;
    public Transform tr;
    public TextMeshPro txt;
    private txt_Message txtData;

    public TMessageName messageName;
    public bool unscaled = false;

    public Transform buttonsTr;

    void Start()
    {
        instance = this;
        Open();
    }

    /// <summary>
    /// Copies scale, text and typography from a txt_Message onto the box. It also keeps the record
    /// in txtData, which Open later reads to pick the animation, so it has to run before that.
    /// </summary>
    public void AssignText(txt_Message iTxtMsg)
    {
        txtData = iTxtMsg;
        tr.localScale = new Vector3(txtData.scale.x, txtData.scale.y, 1);
        txt.text = txtData.text;
        txt.fontSize = txtData.fontSize;
        txt.characterSpacing = txtData.spacing;
        txt.lineSpacing = txtData.leading;
        txt.alignment = s_Text.Aligment(txtData.alignmentX, txtData.alignmentY);
        txt.enableWordWrapping = txtData.wordWrap;
    }

    /// <summary>
    /// The main-menu GUI is tried before the map GUI. When neither exists, the box keeps its
    /// current parent and placement; when one does, the box is reset to that parent's local origin
    /// with no rotation.
    /// </summary>
    public void Open()
    {
        gameObject.name = "Message";

        if (s_MM_GUI.instance != null)
        {
            tr.parent = s_MM_GUI.instance.transform;
            tr.localPosition = new Vector3(0, 0, 0);
            tr.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else if (s_Map_GUI.instance != null)
        {
            tr.parent = s_Map_GUI.instance.transform;
            tr.localPosition = new Vector3(0, 0, 0);
            tr.localRotation = Quaternion.Euler(0, 0, 0);
        }

        switch (messageName)
        {
            case TMessageName.ExitGame:
                AssignText(s_Text.msg_ays_exitgame);
                break;

            case TMessageName.IGM_ExitToMap:
                AssignText(s_Text.msg_ays_igm_map);
                break;

            case TMessageName.IGM_Replay:
                AssignText(s_Text.msg_ays_igm_restart);
                break;

            case TMessageName.IGM_ExitToMenu:
                AssignText(s_Text.msg_ays_igm_menu);
                break;

            case TMessageName.DeleteProfile:
                AssignText(s_Text.msg_ays);
                break;

            case TMessageName.ProfilesCount:
                AssignText(s_Text.msg_profilescount);
                break;

            case TMessageName.ProfileName:
                AssignText(s_Text.msg_profilename);
                break;

            case TMessageName.ProfileEmpty:
                AssignText(s_Text.msg_profileempty);
                break;

            case TMessageName.NoProfiles:
                AssignText(s_Text.msg_noprofiles);
                break;
        }

        // Builds the state name as "msg_open_" followed by txtData.template, so the layout
        // template stored with the text picks the open animation.
        AssignButtons();

        anim.Play("msg_open_" + txtData.template);
        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_message);
        // Means the box is opening; OpenEvent later raises it to 2.
        s_Common.isMessageNow = 1;
    }

    /// <summary>
    /// Gives every s_Button under buttonsTr the caption for its kind and this GameObject as owner.
    /// Buttons whose kind is not Yes, No, Ok, Cancel or Continue are left unlabelled.
    /// </summary>
    void AssignButtons()
    {
        var buttons = buttonsTr.GetComponentsInChildren<s_Button>();

        foreach (var b in buttons)
            if (b.kind == TButtonKind.Yes)
                b.AssignButton(s_Text.msg_button_yes, gameObject);
            else if (b.kind == TButtonKind.No)
                b.AssignButton(s_Text.msg_button_no, gameObject);
            else if (b.kind == TButtonKind.Ok)
                b.AssignButton(s_Text.msg_button_ok, gameObject);
            else if (b.kind == TButtonKind.Cancel)
                b.AssignButton(s_Text.msg_button_cancel, gameObject);
            else if (b.kind == TButtonKind.Continue)
                b.AssignButton(s_Text.msg_button_continue, gameObject);
    }

    public void Close()
    {
        anim.Play("msg_close");
    }

    /// <summary>
    /// Open leaves the flag at 1, and nothing in this class calls this method, so the change to 2
    /// comes only from an outside call.
    /// </summary>
    public void OpenEvent()
    {
        s_Common.isMessageNow = 2;
    }

    /// <summary>
    /// Destroys the box and clears the flag, so another message can be treated as absent.
    /// </summary>
    public void CloseEvent()
    {
        Destroy(gameObject);
        s_Common.isMessageNow = 0;
    }

    /// <summary>
    /// Exit-game and the three in-game choices hand control to another singleton and do not close
    /// this box. Only DeleteProfile deletes the current profile and then closes. For any other
    /// message, Yes does nothing.
    /// </summary>
    public void YesButton()
    {
        if (messageName == TMessageName.ExitGame)
            s_MM_Fade.instance.Quit();
        else if (messageName == TMessageName.IGM_ExitToMap)
            s_IGM.instance.Map();
        else if (messageName == TMessageName.IGM_Replay)
            s_IGM.instance.Replay();
        else if (messageName == TMessageName.IGM_ExitToMenu)
            s_IGM.instance.Menu();
        else if (messageName == TMessageName.DeleteProfile)
        {
            s_ChooseProfile.instance.DoDeleteCurrent();
            Close();
        }
    }

    public void NoButton()
    {
        Close();
    }

    public void ContinueButton()
    {
        Close();
    }

    /// <summary>
    /// Returns true for Yes, No and Continue only. Ok and Cancel fall through and return false, so
    /// OnClick(TButtonKind.Ok) leaves the box open.
    /// </summary>
    public bool OnClick(TButtonKind iButtonKind)
    {
        bool clicked = false;

        if (iButtonKind == TButtonKind.Yes)
        {
            YesButton();
            clicked = true;
        }
        else if (iButtonKind == TButtonKind.No)
        {
            NoButton();
            clicked = true;
        }
        else if (iButtonKind == TButtonKind.Continue)
        {
            ContinueButton();
            clicked = true;
        }

        return clicked;
    }
}

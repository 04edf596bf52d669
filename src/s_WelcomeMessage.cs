/*
 * Shows the main-menu welcome texts with the player's name inserted, and a hover highlight sprite
 * that fades out on its own. Each LightUp call resets the highlight to full strength, and Update
 * lowers its alpha every frame until it reaches zero and hides it. Clicking opens the profile
 * chooser and hides the welcome message.
 */
using UnityEngine;
using TMPro;

public class s_WelcomeMessage : MonoBehaviour
{
    public GameObject lightObj;
    public SpriteRenderer lightSpr;
    public float lightUpMaxLevel = 0.5f;

    public TextMeshPro txt0;
    public TextMeshPro txt1;
    public float fadeOutSpeed = 2;

    public bool doSound = true;

    private float lightLevel = 0f;
    private Color lightColor;

    void Start()
    {
        if (lightSpr != null)
            lightColor = lightSpr.color;
        AssignTexts();
        UpdatePlayerName();
    }

    void AssignTexts()
    {
        s_Text.AssignText(txt0.gameObject, s_Text.MM_Welcome_message_1);
        s_Text.AssignText(txt1.gameObject, s_Text.MM_Welcome_message_2);
    }

    /// <summary>
    /// Uses the first welcome text as a format string, with the player name as argument {0}. Call
    /// it again after the name changes.
    /// </summary>
    public void UpdatePlayerName()
    {
        txt0.text = string.Format(s_Text.MM_Welcome_message_1.text, s_Player.playername);
    }

    void Update()
    {
        if (lightSpr != null && lightObj.activeSelf)
        {
            // With lightUpMaxLevel 0.5 and fadeOutSpeed 2, the highlight fades out in 0.25 seconds
            // after the last LightUp.
            if (lightLevel > 0f)
                lightLevel -= Time.deltaTime * fadeOutSpeed;
            if (lightLevel <= 0f)
            {
                lightLevel = 0f;
                lightObj.SetActive(false);
            }
            lightSpr.color = new Color(lightColor.r, lightColor.g, lightColor.b, lightLevel);
        }
    }

    /// <summary>
    /// The hover sound plays only when the highlight is off and the last hovered object is not this
    /// one. The hash is recorded even when the mouse is blocked, so repeated calls while hovering
    /// stay silent.
    /// </summary>
    public void LightUp()
    {
        if (lightSpr != null && s_Common.CheckMouseBlock())
        {
            if (!lightObj.activeSelf)
            {
                int hash = this.GetHashCode();
                if (s_Button.lastOverButtonHash != hash)
                {
                    if (doSound)
                        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_over);
                }
            }
            lightLevel = lightUpMaxLevel;
            if (!lightObj.activeSelf)
            {
                lightObj.SetActive(true);
            }
            lightSpr.color = new Color(lightColor.r, lightColor.g, lightColor.b, lightLevel);
        }
        s_Button.lastOverButtonHash = this.GetHashCode();
    }

    public void OnClick()
    {
        s_MM_GUI.instance.chooseProfile.Open();
        gameObject.SetActive(false);
    }
}

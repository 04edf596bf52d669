/*
 * Holds the music source, the named effect sources and the clip sets. On Awake it registers itself
 * as the shared instance and sets every source's volume from s_SaveData. StopAllLoopedSounds and
 * UpdateVolume reach every effect source through SfxSources, so a new TSfx field needs no other
 * code.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through its sources, at the volumes kept in s_SaveData.
/// </summary>
public class s_Audio : MonoBehaviour
{
    /// <summary>
    /// Set on Awake; with more than one instance awake, the last one registered wins.
    /// </summary>
    public static s_Audio instance = null;

    [System.Serializable]
    public class TSfx
    {
        public AudioSource sfx_message, sfx_popup, sfx_button_click, sfx_button_over, sfx_task_panel, sfx_result_string, sfx_result_task, sfx_finishlevel;
    }

    [System.Serializable]
    public class TClips
    {
        public AudioClip[] clip_popup, clip_task_panel, clip_result_task, clip_finishlevel;
    }

    public AudioSource music;
    public TSfx sfx = new TSfx();
    public TClips clips = new TClips();

    void Awake()
    {
        instance = this;
        UpdateVolume();
    }

    public void PlaySfx(AudioSource iSource)
    {
        iSource.Play();
    }

    public void PlaySfx(AudioSource iSource, AudioClip iClip)
    {
        iSource.PlayOneShot(iClip);
    }

    public void StopAllLoopedSounds()
    {
        foreach (var s in SfxSources())
            if (s.loop)
                s.Stop();
    }

    public void UpdateVolume()
    {
        music.volume = s_SaveData.music;
        foreach (var s in SfxSources())
            s.volume = s_SaveData.sfx;
    }

    AudioSource[] SfxSources()
    {
        // Reads TSfx's public fields by reflection in declaration order. A field left unassigned
        // comes back as null.
        return typeof(TSfx).GetFields().Select(f => (AudioSource)f.GetValue(sfx)).ToArray();
    }
}

/*
 * Runs the options panel: each time it is enabled it reads the music, sound and language settings
 * from PlayerInfo and shows the matching sprites and language marker. The handlers play a click
 * and write the new value back to PlayerInfo. For music and sound they also pass the value to the
 * background music or sound controller, and the confirm handler asks the page controller for page
 * 0.
 */
using UnityEngine;

using static AudioControl;
using static BGMControl;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class OptionControl : MonoBehaviour {

    [HideInInspector]
    public Sprite[] Music_sprite;
    [HideInInspector]
    public Sprite[] Sound_sprite;
    [HideInInspector]
    public Image MusicImg;
    [HideInInspector]
    public Image SoundImg;
    [HideInInspector]
    public GameObject Ch_LanObj;
    [HideInInspector]
    public GameObject En_LanObj;

    /// <summary>
    /// These mirror PlayerInfo's Music and Sound flags and are reloaded in OnEnable, so a change
    /// made elsewhere shows the next time the panel opens.
    /// </summary>
    [HideInInspector]
    public bool MusicSwitch = true;
    [HideInInspector]
    public bool SoundSwitch = true;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
        setButtonDisplay();
    }

    void setButtonDisplay()
    {
        MusicSwitch = PlayerInfo_Manager.PlayerInfo.Music;
        SoundSwitch = PlayerInfo_Manager.PlayerInfo.Sound;
        // Element 1 of each sprite array is shown for true and element 0 for false, so each array
        // needs at least two sprites.
        if (MusicSwitch)
        {
            MusicImg.sprite = Music_sprite[1];
        }
        else
        {
            MusicImg.sprite = Music_sprite[0];
        }
        if (SoundSwitch)
        {
            SoundImg.sprite = Sound_sprite[1];
        }
        else
        {
            SoundImg.sprite = Sound_sprite[0];
        }

        if (PlayerInfo_Manager.PlayerInfo.Language == "ch")
        {
            Ch_LanObj.SetActive(true);
            En_LanObj.SetActive(false);
        }
        else
        {
            Ch_LanObj.SetActive(false);
            En_LanObj.SetActive(true);
        }
    }

    public void setLanguageBtn(string language)
    {
        AudioCtrl._audio.PlayOneShot(AudioCtrl.Normal);
        // The click plays before the early return, so pressing the language already shown still
        // sounds but leaves PlayerInfo unchanged. Any value other than "ch" shows the English
        // marker, yet the string is stored as given.
        if (language == "ch")
        {
            if (Ch_LanObj.activeSelf) return;
            Ch_LanObj.SetActive(true);
            En_LanObj.SetActive(false);
        }
        else
        {
            if (En_LanObj.activeSelf) return;

            Ch_LanObj.SetActive(false);
            En_LanObj.SetActive(true);
        }
        PlayerInfo_Manager.PlayerInfo.Language = language;
    }

    public void setSwitchMusic()
    {
        AudioCtrl._audio.PlayOneShot(AudioCtrl.Normal);
        MusicSwitch = !MusicSwitch;
        PlayerInfo_Manager.PlayerInfo.Music = MusicSwitch;
        BGMCtrl.SwitchSound(MusicSwitch);
        if (MusicSwitch)
        {
            MusicImg.sprite = Music_sprite[1];
        }
        else
        {
            MusicImg.sprite = Music_sprite[0];
        }
    }

    public void setSwitchSound()
    {
        // The click is played before AudioCtrl.SwitchSound applies the new state.
        AudioCtrl._audio.PlayOneShot(AudioCtrl.Normal);
        SoundSwitch = !SoundSwitch;
        PlayerInfo_Manager.PlayerInfo.Sound = SoundSwitch;
        AudioCtrl.SwitchSound(SoundSwitch);
        if (SoundSwitch)
        {
            SoundImg.sprite = Sound_sprite[1];
        }
        else
        {
            SoundImg.sprite = Sound_sprite[0];
        }
    }

    public void setConfirmBtn()
    {
        AudioCtrl._audio.PlayOneShot(AudioCtrl.ConfirmBtn);
        Manager_MainScene.Manager.PageCtrl.setShowPage(0);
    }

}

/*
 * Keeps one sound-effect player alive across scene loads. The first instance becomes AudioCtrl,
 * and it exposes _audio and a set of public clip fields for other code to play through.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {

	public AudioClip Ball_Blue;
	public AudioClip Ball_Green;
	public AudioClip Ball_Purple;
	public AudioClip Ball_Red;
	public AudioClip Ball_Yellow;
	public AudioClip BallBtn;
	public AudioClip ChooseItem;
	public AudioClip MemoryCloseBtn;
	public AudioClip ConfirmBtn;
	public AudioClip StartBtn;
	public AudioClip MemoryBtn;
	public AudioClip MushroomBtn;
	public AudioClip Normal;
	public AudioClip OptionBtn;
	public AudioClip PauseBtn;
	public AudioClip RankBtn;
	public AudioClip UseItem;
	public AudioClip CountScore;
	public AudioClip Flip_Page;
	public AudioClip ShowTotalCombo;
	public AudioClip Skill_Fury;
	public AudioClip Skill_Happiness;
	public AudioClip Skill_Sorrow;
	public AudioClip Skill_Sun;
    public AudioClip Skill_Moon;
    public AudioClip Skill_Demolition;
    public AudioClip Skill_Wolf;
    public AudioClip TimePlus;
    public AudioSource _audio;
	
	public static AudioControl AudioCtrl;

	//-------------------------------------------------------------------------------------
	void Awake() {
		// The first instance claims AudioCtrl and is kept across scene loads. Any later copy
		// destroys its whole GameObject, so only one of these players stays.
		if (AudioCtrl == null) {
			AudioCtrl = this;
			DontDestroyOnLoad (this);
		} else if (AudioCtrl != this) {
			Destroy (this.gameObject);
		}
	}

    /// <summary>
    /// Mutes or unmutes by setting the volume to 0 or 1 without stopping playback, so a clip that
    /// is playing goes on silently.
    /// </summary>
    public void SwitchSound(bool isOn) {

        if (isOn)
        {
            _audio.volume = 1f;
        }
        else {
            _audio.volume = 0f;
        }
    }

    void Start () {
        
	}


    void Update() {

    }
}

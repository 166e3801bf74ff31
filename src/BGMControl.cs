using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class BGMControl : MonoBehaviour {

	[HideInInspector]
	public AudioClip Main_BGM;
	[HideInInspector]
	public AudioClip Play_BGM;
	[HideInInspector]
	public AudioSource _audio;

	[HideInInspector]
	public ObscuredFloat tempSpeed;
	[HideInInspector]
	public ObscuredFloat FadeSpeed = 2f;
	[HideInInspector]
	public ObscuredBool IsFadeIn = false;
	[HideInInspector]
    public ObscuredBool IsFadeOut = false;
	

	public static BGMControl BGMCtrl = null;
	//-------------------------------------------------
	void Awake() {
		if (BGMCtrl == null) {
			//如果不存在sound的話，將this設給sound
			BGMCtrl = this;
			DontDestroyOnLoad (this);
		} else if (BGMCtrl != this) {//如果stance存在且不為this時，將this整個GameObect銷毀
			Destroy (this.gameObject);
		}
	}
	// Use this for initialization
	void Start () {


        SceneManager.sceneLoaded += OnLevelFinishedLoading;
	}
	
	// Update is called once per frame
	void Update () {
	
		setBGMFade ();
	}
	//----------------------------
	//設置BGM淡入淡出
	private void setBGMFade(){
		
		//是否為淡入
		if (IsFadeIn) {
			// At FadeSpeed 2, volume goes from 0 to above 0.9 in about 0.45 s, then snaps to 1.
			_audio.volume += FadeSpeed * Time.deltaTime;
			if (_audio.volume > 0.9f)
            {
				IsFadeIn = false;
				_audio.volume = 1f;
			}
		}
		//是否為淡出
		if (IsFadeOut) {
			_audio.volume -= FadeSpeed * Time.deltaTime;

			// Once nearly silent, the clip is picked by scene name: "PlayScene" gets Play_BGM and
			// every other scene gets Main_BGM. Then the fade-in starts, unless the music is off.
			if (_audio.volume < 0.1f) {
				IsFadeOut = false;
				_audio.volume = 0;
				IsFadeIn = PlayerInfo_Manager.PlayerInfo.Music;


				if (SceneManager.GetActiveScene().name != "PlayScene") {
					_audio.clip = Main_BGM;
					if(!_audio.isPlaying)
						_audio.Play ();	
				} else {
					_audio.clip = Play_BGM;
					if(!_audio.isPlaying)
						_audio.Play ();	
				}


			}
		}
	}
    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {

        // Every scene load starts a fade-out, which then fades in the clip for the new scene. A
        // fade-in still running stops, so the two never cancel each other.
        IsFadeIn = false;
        IsFadeOut = true;
    }

    /// <summary>
    /// A fade still in progress keeps changing the volume after this call.
    /// </summary>
    public void SwitchSound(bool isOn)
    {

        if (isOn)
        {
            _audio.volume = 1f;
        }
        else
        {
            _audio.volume = 0f;
        }
    }
}

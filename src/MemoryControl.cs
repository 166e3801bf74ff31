using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MemoryControl : MonoBehaviour {

	#region HideInInspector.

	/// <summary>
	/// The memory intro animator.
	/// </summary>
	[HideInInspector]
	public Animator MemoryIntro_anim;

	/// <summary>
	/// The memory intro text.
	/// </summary>
	[HideInInspector]
	public Text MemoryIntro_t;

	/// <summary>
	/// The soul full E.
	/// </summary>
	[HideInInspector]
	public GameObject SoulFullEF;

	/// <summary>
	/// The soul full E f2.
	/// </summary>
	[HideInInspector]
	public GameObject SoulFullEF2;

	/// <summary>
	/// The memory intro.
	/// </summary>
	[HideInInspector]
	public MemoryIntroField MemoryIntro;

	/// <summary>
	/// The soul amount t.
	/// </summary>
	[HideInInspector]
	public Text SoulAmount_t;

	/// <summary>
	/// The soul amount image.
	/// </summary>
	[HideInInspector]
	public Image SoulAmountImg;

	/// <summary>
	/// The memory I d image.
	/// </summary>
	[HideInInspector]
	public Image[] MemoryID_Img;

	/// <summary>
	/// The number sprite.
	/// </summary>
	[HideInInspector]
	public Sprite[] Number_sprite;

	/// <summary>
	/// The arrow button.
	/// </summary>
	[HideInInspector]
	public Button[] ArrowBtn;

	/// <summary>
	/// The memorys.
	/// </summary>
	[HideInInspector]
	public MemoryField[] Memorys;

	/// <summary>
	/// The current order.
	/// </summary>
	[HideInInspector]
	public int CurrentOrder;

	#endregion

	#region Function in Main.

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
	}

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable ()
	{
		Memorys [0].setMemoryFieldInit (true);
		Memorys [1].setMemoryFieldInit (false);

		// This must run first, because the button state and the ID digits both read the
		// CurrentOrder it sets.
		ResetMemory ();
		setBtnStatus ();

		setMemoryID_Text (CurrentOrder);
		setSoulBar ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {


	}


	public void Test()
	{
		for (int a = 0; a < 14; a++) {
			PlayerInfo_Manager.PlayerInfo.getNewMemory ();
		}
	}

	#endregion

	#region MemoryBar Function.

	void setSoulBar ()
	{
		float mySoul = PlayerInfo_Manager.PlayerInfo.MySoul;
		float unlockSoulAmount = PlayerInfo_Manager.PlayerInfo.UnlockSoulAmount;

		SoulAmount_t.text = mySoul + " / " + unlockSoulAmount;

		// Both values are floats, so this is not integer division: 30 / 60 gives 0.5. If
		// UnlockSoulAmount is 0, a positive soul gives Infinity and turns the glow on, while zero
		// soul gives NaN and leaves it off.
		float percentage = mySoul / unlockSoulAmount;
		SoulAmountImg.fillAmount = percentage;

		if (percentage >= 1f) {
			SoulFullEF.SetActive (true);
			SoulFullEF2.SetActive (true);
		} else {
			SoulFullEF.SetActive (false);
			SoulFullEF2.SetActive (false);
		}
	}

	public void setMemoryBtn ()
	{
		if (PlayerInfo_Manager.PlayerInfo.Save_Dic.ContainsKey (CurrentOrder)) {
			MemoryIntro_anim.SetTrigger ("FadeIn");
			// Memory orders start at 1 while the lists start at 0. The intro receives IsNew before
			// it is cleared below.
			MemoryIntro.setMemoryInfo (CurrentOrder, PlayerInfo_Manager.PlayerInfo.Save_List [CurrentOrder - 1].IsNew);

			// The new flag is cleared in both Save_Dic and Save_List so they stay in step. The
			// shown panel is then refreshed so it drops its new state.
			if (PlayerInfo_Manager.PlayerInfo.Save_Dic [CurrentOrder]) {
				PlayerInfo_Manager.PlayerInfo.Save_Dic [CurrentOrder] = false;
				PlayerInfo_Manager.PlayerInfo.Save_List [CurrentOrder - 1].IsNew = false;

				for (int a = 0; a < Memorys.Length; a++) {
					if (!Memorys [a].IsOut) {
						Memorys [a].setMemoryInfo (CurrentOrder);
					}
				}
			}

			if (PlayerInfo_Manager.PlayerInfo.Language == "ch") {
				MemoryIntro_t.text = PlayerInfo_Manager.PlayerInfo.MemoryInfo_List [CurrentOrder - 1].Intro_ch;
			} else {
				MemoryIntro_t.text = PlayerInfo_Manager.PlayerInfo.MemoryInfo_List [CurrentOrder - 1].Intro_en;
			}

			PlayerInfo_Manager.PlayerInfo.SaveMemoryData ();
		}
	}

	public void setIntroCloseBtn ()
	{
		MemoryIntro_anim.SetTrigger ("FadeOut");

		for (int a = 0; a < Memorys.Length; a++) {
			if (!Memorys [a].IsOut) {
				Memorys [a].setMemoryInfo (CurrentOrder);
			}
		}

		AudioControl.AudioCtrl._audio.PlayOneShot (AudioControl.AudioCtrl.MemoryCloseBtn);
	}

	public void setCloseBtn ()
	{
		Manager_MainScene.Manager.PageCtrl.setShowPage (0);
		AudioControl.AudioCtrl._audio.PlayOneShot (AudioControl.AudioCtrl.MemoryCloseBtn);
	}

	#endregion

	#region ID_Counter Function.

	void setMemoryID_Text (int index)
	{
		string strID = index.ToString ("00");

		for (int i = 0; i < MemoryID_Img.Length; i++) {
			// Two-digit padding picks one sprite per digit, so with two images, order 7 becomes
			// "07" and shows Number_sprite[0] then Number_sprite[7]; subtracting '0' turns each
			// digit character into its sprite index.
			MemoryID_Img [i].sprite = Number_sprite [strID [i] - '0'];
		}
	}

	#endregion

	#region Arrow Btn Function.

	public void setArrowBtn (int index)
	{
		//0是左鍵, 1是右鍵。
		AudioControl.AudioCtrl._audio.PlayOneShot (AudioControl.AudioCtrl.Normal);

		if (index > 0) {
			CurrentOrder++;
		} else {
			CurrentOrder--;
		}
			
		// The two panels take turns: the shown one slides out and the hidden one comes in with the
		// new order.
		for (int i = 0; i < Memorys.Length; i++) {
			if (!Memorys [i].IsOut) {
				Memorys [i].HideMemory (index);
			} else {
				Memorys [i].ShowMemory (index);
				Memorys [i].setMemoryInfo (CurrentOrder);
			}
		}
			
		setMemoryID_Text (CurrentOrder);
		setBtnStatus ();
	}

	#endregion

	#region Reset Memory Function.

	void ResetMemory ()
	{
		Memorys [0].gameObject.SetActive (true);
		Memorys [1].gameObject.SetActive (true);

		if (PlayerInfo_Manager.PlayerInfo.HasNewMemory) {
			// Opening the screen jumps to the first new memory.
			CurrentOrder = PlayerInfo_Manager.PlayerInfo.NewMemoryID_List [0];
		} else {
			CurrentOrder = 1;
		}

		Memorys [0].setMemoryInfo (CurrentOrder);
	}

	#endregion

	#region SetBtn Function.

	void setBtnStatus ()
	{
		if (CurrentOrder == 1) {
			ArrowBtn [0].interactable = false;
			ArrowBtn [1].interactable = true;
		} else if (CurrentOrder == PlayerInfo_Manager.PlayerInfo.MemoryInfo_List.Count) {
			ArrowBtn [0].interactable = true;
			ArrowBtn [1].interactable = false;
		} else {
			ArrowBtn [0].interactable = true;
			ArrowBtn [1].interactable = true;
		}
	}

	#endregion
}

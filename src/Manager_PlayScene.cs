using UnityEngine;

/// <summary>
/// The first instance to wake becomes the static Manager; later ones leave it unchanged.
/// MemoryBall.OnEnable reads it.
/// </summary>
public class Manager_PlayScene : MonoBehaviour {

	//玩玩類
	[HideInInspector]
	public static Manager_PlayScene Manager;	// 遊玩管理器
	[HideInInspector]
	public PlayManager Play_Manager;	// 遊玩管理器
	[HideInInspector]
	public PageControl PageCtrl;    // 頁面上的金幣與炸彈顯示遊玩管理器
	[HideInInspector]
	public RankPanel RankCtrl;  // 排行榜面板
	[HideInInspector]
	public ClearPanel ClearCtrl;    // 目標完成面板
	[HideInInspector]
	public PausePanel PauseCtrl;    // 暫停面板
	[HideInInspector]
	public SkillManager Skill_Manager;	// 技能管理
	[HideInInspector]
	public GameObject Loading;	// 載入畫面

	// Use this for initialization
	void Awake () {
		// 關卡遊玩管理器設定
		if (Manager == null)
			Manager = this;
	}

    void Start()
    {
    }
}

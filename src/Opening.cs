/*
 * Runs the opening scene, driven by how far the background animation has played: a blur clears,
 * and after 10 seconds the story is typed one character at a time in the stored language. A tap
 * completes the text, and a further tap or Skip fades the background in until MainScene loads.
 * switch_typewriter stops the typing from starting twice, and switch_fadeout stops a tap from
 * starting a second fade.
 */
using UnityEngine;
using UnityEngine.UI ;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
using CodeStage.AntiCheat.ObscuredTypes;

public class Opening : MonoBehaviour
{

    [HideInInspector]
    public Animator BG_Anim;
    [HideInInspector]
    public SpriteRenderer BG;

    [HideInInspector]
    public Text content;
    private bool switch_typewriter = false;
    private bool switch_fadeout = false;
    private string storyCN = "小女孩從睡夢中甦醒，發現自己被遺棄在一座森林裡。這裡沒有藍色的湖泊，卻有藍色的樹；沒有太陽，卻有永恆的月亮。樹的後面出現了一匹幼狼，冰藍色的雙眼直盯著她瞧。四周太安靜了，不像是熟悉的那個世界．．．";
    private string storyEN = "The little girl awakens from her sleep and finds herself abandoned in a forest.There is no blue lake, there are blue trees; no sun, there is a permanent moon.Behind the tree appeared a young wolf, ice blue eyes staring at her look.Surrounded too quiet, unlike the familiar world. . .";
    private string tempStory = string.Empty;

    void Awake()
    {
        PlayerInfo_Manager.PlayerInfo.PlayerInfo_Init();
        FacebookManager.Instance.InitFB();
    }

    void Start()
    {
        
    }
	
	void Update ()
    {
        // Played time is normalizedTime times the first clip's length, so a 4-second clip at
        // normalizedTime 1.5 gives 6 seconds. From 3.3 to 6 seconds the blur iterations drop by
        // 0.065 per frame, so the rate follows the frame rate.
        if (BG_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime * BG_Anim.runtimeAnimatorController.animationClips[0].length < 6f)
        {
            if (BG_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime * BG_Anim.runtimeAnimatorController.animationClips[0].length > 3.3f)
            {
                GetComponent<Blur>().iterations -= 0.065f;
            }
        }

        else if (BG_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime * BG_Anim.runtimeAnimatorController.animationClips[0].length > 10f && !switch_typewriter)
        {
            switch_typewriter = true;
            if (PlayerInfo_Manager.PlayerInfo.Language == "ch")
            {
                tempStory = storyCN;
                content.rectTransform.sizeDelta = new Vector2(310, 440);
            }
            else
            {
                tempStory = storyEN;
                content.rectTransform.sizeDelta = new Vector2(480, 440);
            }
            StartCoroutine(Typewriter(0, tempStory, 0.15f));
        }
        else 
        {
            // This covers 6 to 10 seconds and every frame after the typing has begun, keeping the
            // blur off.
            GetComponent<Blur>().enabled = false;
        }

        if (Input.GetMouseButtonDown(0) && switch_typewriter)
        {
            // Each character comes from its own coroutine, so StopAllCoroutines ends the rest of
            // the chain before the full story is shown.
            if (content.text.Length < tempStory.Length)
            {
                StopAllCoroutines();
                content.text = tempStory;
            }
            else if (content.text.Length == tempStory.Length && !switch_fadeout)
            {
                switch_fadeout = true;
                BG.color = new Color(1, 1, 1, 0.01f);
                StartCoroutine(FadeOut());
            }
 
        }

    }
    IEnumerator Typewriter(int wordNum, string story, float delay)
    {
        // Each call types one character, waits, and starts a new coroutine for the next. The last
        // nine characters wait 0.05 seconds longer each time: in a 100-character story, characters
        // 91 to 99 wait from 0.2 up to 0.6 seconds.
        content.text += story[wordNum];
        yield return new WaitForSeconds(delay);
        wordNum++;

        if (wordNum < story.Length)
        {
            if (wordNum > story.Length - 10)
            {
                StartCoroutine(Typewriter(wordNum, story, delay + 0.05f));
            }
            else
            {
                StartCoroutine(Typewriter(wordNum, story, delay));
            }
        }
        

        
    }

    IEnumerator FadeOut()
    {
        // Multiplying by 1.05 every 0.02 seconds lifts the alpha from 0.01 to 1 in about 95 steps,
        // roughly two seconds.
        BG.color *= 1.05f;
        yield return new WaitForSeconds(0.02f);

        if (BG.color.a < 1)
        {
            StartCoroutine(FadeOut());

        }
        else
        {
            SceneManager.LoadScene("MainScene");
        }

    }

    public void Skip(Button btn)
    {
        // The button is disabled so a second press cannot start another FadeOut chain. The fade
        // starts above zero, as the tap's does, since it multiplies the colour.
        btn.enabled = false;
        BG.color = new Color(1, 1, 1, 0.01f);
        StartCoroutine(FadeOut());
    }
}

/*
 * Changes pages in the main scene behind a fade of two full-screen images. setShowPage and
 * setFadeOut enable the component and set a mode. Update raises both alphas past 0.9 and then
 * either swaps pages through ShowPage or loads PlayScene. With no mode set, it lowers the alphas
 * until the images are hidden and the component turns itself off. IsChangePage is checked before
 * IsFadeOut, so a page change in progress comes first.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
public class PageControl_Main : MonoBehaviour {

    [HideInInspector]
    public int PageNumber;
    [HideInInspector]
    public PageClass[] PageGroup;
    [HideInInspector]
    public Image FadeImg;
    [HideInInspector]
    public Image FadeImg_Add;
    [HideInInspector]
    public Sprite[] Fade_sprite;

    private bool IsChangePage = false;
    private bool IsFadeOut = false;
    /// <summary>
    /// At 2.5 alpha per second, each fade covers its 0.9 span in about 0.36 seconds.
    /// </summary>
    private float FadeSpeed = 2.5f;
    private Color FadeInColor = new Color(1, 1, 1, 0f);

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        // setShowPage sets PageNumber to 0 at once, so holding Return triggers it only once.
        if(Input.GetKey(KeyCode.Return) && PageNumber == 1)
        {
            setShowPage(0);
        }
        if (IsChangePage)
        {
            FadeImg.color = new Color(1, 1, 1, FadeImg.color.a + FadeSpeed * Time.deltaTime);
            FadeImg_Add.color = new Color(1, 1, 1, FadeImg_Add.color.a + FadeSpeed * Time.deltaTime);

            if (FadeImg.color.a > 0.9f)
            {
                FadeImg_Add.color = Color.white;
                FadeImg.color = Color.white;
                // Pages are swapped while the screen is fully covered, and the else branch fades
                // the cover away on later frames.
                ShowPage();
                IsChangePage = false;
            }
        }
        else if (IsFadeOut)
        {
            FadeImg_Add.color = new Color(1, 1, 1, FadeImg_Add.color.a + FadeSpeed * Time.deltaTime);
            FadeImg.color = new Color(1, 1, 1, FadeImg.color.a + FadeSpeed * Time.deltaTime);
            
            if (FadeImg.color.a > 0.9f)
            {
                FadeImg_Add.color = Color.white;
                FadeImg.color = Color.white;
                SceneManager.LoadScene("PlayScene");
                IsFadeOut = false;
            }
        }
        else
        {
            FadeImg_Add.color = new Color(1, 1, 1, FadeImg_Add.color.a - FadeSpeed * Time.deltaTime);
            FadeImg.color = new Color(1, 1, 1, FadeImg.color.a - FadeSpeed * Time.deltaTime);

            if (FadeImg.color.a < 0.1f)
            {
                // This leaves the alpha at 0, so a later fade starts from clear.
                FadeImg_Add.color = FadeInColor;
                FadeImg.color = FadeInColor;
                FadeImg_Add.gameObject.SetActive(false);
                FadeImg.gameObject.SetActive(false);
                this.enabled = false;
            }
        }

    }

    void ShowPage()
    {
        CloseAllPage();

        if (!PageGroup[PageNumber].IsShow)
        {
            PageGroup[PageNumber].FadeIn();
        }
    }

    public void setShowPage(int page)
    {
        // PageNumber is stored and the component enabled even for a page already shown; then only
        // the else branch runs, fading any cover away and disabling the component again.
        this.enabled = true;
        PageNumber = page;
        if(PageGroup[page].IsShow)
        {
            return;
        }
        // Page 1 uses cover sprite 2 and also has the ads checked, pages 3 and 4 use sprite 1, and
        // every other page uses sprite 0 and hides AD_Bird.
        if (page == 1)
        {
            FadeImg_Add.sprite = Fade_sprite[2];
            FadeImg.sprite = Fade_sprite[2];
            Manager_MainScene.Manager.CheckADsIsReady();
        }
        else if(page == 3 || page == 4)
        {
            FadeImg_Add.sprite = Fade_sprite[1];
            FadeImg.sprite = Fade_sprite[1];
        }
        else
        {
            FadeImg_Add.sprite = Fade_sprite[0];
            FadeImg.sprite = Fade_sprite[0];


            Manager_MainScene.Manager.AD_Bird.SetActive(false);
        }
        FadeImg_Add.gameObject.SetActive(true);
        FadeImg.gameObject.SetActive(true);
        IsChangePage = true;
    }

    public void setFadeOut()
    {
        this.enabled = true;
        IsFadeOut = true;
        FadeImg_Add.gameObject.SetActive(true);
        FadeImg.gameObject.SetActive(true);
        // Unlike setShowPage, this resets the alpha to 0, so the fade to PlayScene always starts
        // from clear.
        FadeImg_Add.color = FadeInColor;
        FadeImg.color = FadeInColor;
    }

    void CloseAllPage()
    {
        // Every active page is told to fade out, the target included; ShowPage then fades the
        // target in only if its IsShow is false.
        for (int a = 0; a < PageGroup.Length; a++)
        {
            if (PageGroup[a].gameObject.activeSelf)
            {
                PageGroup[a].FadeOut();
            }
        }
    }

}

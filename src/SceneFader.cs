/*
 * Drives a full-screen fader image. It fades in from black when a scene starts, and after
 * FncLoadScene it fades back to black while the next scene loads in the background and a loading
 * label animates. Update runs the start and end fades through two flags. The loading panel is
 * shown or hidden as the fader crosses half opacity.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SceneFader : MonoBehaviour 
{
    #region Variables (GameObjects)

    GameObject goImages;

    #endregion


    #region Variables (Images)

    Image imgFader;
    Image imgLoading;

    #endregion


    #region Variables (Text)

    Text txtLoading;

    #endregion


    #region Variables (bools)

    bool isSceneStarting = true;
    bool isSceneEnding;

    #endregion


    #region Variables (floats)

    float loadingProgress;
    float txtLoadingTimer;

    public float FadeSpeed = 3f;

    #endregion


    #region Functions (built-in)

    void Awake()
    {
        goImages    = transform.GetChild(0).gameObject;
        imgFader    = GetComponent<Image>();
        imgLoading  = transform.GetChild(0).GetChild(0).GetComponent<Image>();
        // These lookups use fixed child indices and a fixed path, so renaming or moving the panel
        // or text objects breaks Awake.
        txtLoading  = transform.Find("Pnl_Holder/Text_Holder/Txt_Loading").GetComponent<Text>();

        goImages.SetActive(false);
        imgFader.gameObject.SetActive(true);
        imgFader.color = Color.black;
    }

    void Update()
    {
        SceneStartEnd();
    }

    #endregion


    #region Functions (void)

    void SceneStartEnd()
    {
        if(isSceneStarting)
            SceneStart();
        if(isSceneEnding)
            SceneEnd();
    }

    void SceneStart()
    {
        FadeToClear();
        // Lerp only approaches clear, so the 0.05 threshold snaps the color to clear and turns the
        // image off, which also ends the start phase.
        if(imgFader.color.a <= 0.5f)
        {
            goImages.SetActive(false);
        }

        if(imgFader.color.a <= 0.05f)
        {
            imgFader.color = Color.clear;
            imgFader.enabled = false;

            isSceneStarting = false;
        }
    }

    void SceneEnd()
    {
        imgFader.enabled = true;
        FadeToBlack();

        // Once started, the fade to black keeps running every frame until the scene is replaced.
        if(imgFader.color.a >= 0.95f)
        {
            imgFader.color = Color.black;
        }

        if(imgFader.color.a >= 0.5f)
        {
            goImages.SetActive(true);
        }
    }

    void FadeToClear()
    {
        imgFader.color = Color.Lerp(imgFader.color, Color.clear, FadeSpeed * Time.deltaTime);
    }

    void FadeToBlack()
    {
        imgFader.color = Color.Lerp(imgFader.color, Color.black, FadeSpeed * Time.deltaTime);
    }

    public void FncLoadScene(string sceneName)
    {
        // The time scale is reset to 1 because the fades use scaled frame time and would stall if
        // the game were paused.
        Time.timeScale = 1f;
        isSceneEnding = true;

        StartCoroutine(Loading(sceneName));

        if (GameObject.FindGameObjectWithTag(Tags.GameAudio))
        {
            GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().UnPause();
            GameObject.FindGameObjectWithTag(Tags.GameAudio).GetComponent<AudioSource>().enabled = true;
        }
    }

    /// <summary>
    /// Polls the asynchronous load once per frame and animates the label until the load reports
    /// done.
    /// </summary>
    IEnumerator Loading(string sceneName)
    {
        AsyncOperation async = Application.LoadLevelAsync(sceneName);

        while (async.isDone == false)
        {
            AnimateLoadingText();
            yield return null;
        }
    }

    /// <summary>
    /// Uses unscaled time and cycles every 2 s through four labels of 0.5 s each: at 1.2 s it shows
    /// ..Loading.., and at 2 s the timer wraps to 0.
    /// </summary>
    void AnimateLoadingText()
    {
        txtLoadingTimer += Time.unscaledDeltaTime;

        if (txtLoadingTimer >= 0 && txtLoadingTimer < 0.5f)
            txtLoading.text = "Loading";
        if (txtLoadingTimer >= 0.5f && txtLoadingTimer < 1f)
            txtLoading.text = ".Loading.";
        if (txtLoadingTimer >= 1f && txtLoadingTimer < 1.5f)
            txtLoading.text = "..Loading..";
        if (txtLoadingTimer >= 1.5f && txtLoadingTimer < 2f)
            txtLoading.text = "...Loading...";

        if (txtLoadingTimer >= 2f)
            txtLoadingTimer = 0;
    }

    #endregion
}

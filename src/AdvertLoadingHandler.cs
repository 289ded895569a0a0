using UnityEngine;

/// <summary>
/// On Pnl_AdvertLoading. Shown by UiManager while an interstitial is ready: on the next frame it
/// shows the advert, then loads the scene given to FncLoadScene through the scene fader; shown
/// with no scene (after refuelling) it resumes play and hides itself.
/// </summary>
public class AdvertLoadingHandler : MonoBehaviour
{
    #region Variables (private)

    string sceneToLoad;
    bool isAdvertPending;

    #endregion


    #region Functions (built-in)

    void OnEnable()
    {
        sceneToLoad = null;
        isAdvertPending = true;
    }

    void Update()
    {
        if (!isAdvertPending)
            return;

        isAdvertPending = false;

        UiManager.Instance.FncShowAdmobInterstitialAd();

        if (sceneToLoad != null)
        {
            FindObjectOfType<SceneFader>().FncLoadScene(sceneToLoad);
        }
        else
        {
            GameObject.FindGameObjectWithTag(Tags.VehiclePlayer).GetComponent<RigidbodyPause>().pause = false;
            UiManager.Instance.FncPauseGame(false);

            FncHidePnlAdvert();
        }
    }

    #endregion


    #region Functions (public)

    /// <summary>
    /// Called right after the panel is shown; the load itself waits for the advert in Update.
    /// </summary>
    public void FncLoadScene(string sceneName)
    {
        sceneToLoad = sceneName;
    }

    public void FncHidePnlAdvert()
    {
        gameObject.SetActive(false);
    }

    #endregion
}

// Stand-in for the Google Analytics SDK (not its code): screens are logged, nothing is sent.
// The first one made is kept across scene loads; a later copy removes itself.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    public string androidTrackingCode;

    void Awake()
    {
        if (instance && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LogScreen(string title) { Debug.Log("LogScreen " + title); }
}

/*
 * Tracks whether a pointer is over or pressing this UI element. For the element named Btn_Sprint,
 * it also detects a double tap within DoubleClickTimeSpan seconds: Update counts down the tap
 * window, and OnPointerClick counts taps against it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonPressedDown : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    #region Variables (private - Booleans)

    bool isPointerOver;
    bool isPointerDown;
    static bool isPointerOverFire;
    static bool isPointerOverSprint = true;
    static bool isPointerDownFire;
    static bool isPointerDownSprint;

    #endregion


    #region Variables (private - float)

    float timeSincePointerOverSprint;
    float timerDoubleClick;

    #endregion


    #region Variables (private - int)

    int tapCount;

    #endregion


    #region Variables (private - GameObjects)

    GameObject player;

    #endregion


    #region Variables (public - float)

    public float DoubleClickTimeSpan = 0.5f;

    #endregion


    #region Functions (built-in)

    /// <summary>
    /// The player is stored only when an object with the Player tag exists; otherwise the field
    /// stays null.
    /// </summary>
    void Start()
    {
        if (GameObject.FindGameObjectWithTag(Tags.Player))
            player = GameObject.FindGameObjectWithTag(Tags.Player);
    }

    void Update()
    {
        CustomTimer();
    }

    #endregion


    #region Functions (Pointer)

    public void OnPointerEnter(PointerEventData data)
    {
        isPointerOver = true;
        Info();
    }

    public void OnPointerExit(PointerEventData data)
    {
        isPointerOver = false;
        Info();
    }

    public void OnPointerDown(PointerEventData data)
    {
        isPointerDown = true;
        Info();
    }

    public void OnPointerUp(PointerEventData data)
    {
        isPointerDown = false;
        Info();
    }

    /// <summary>
    /// A tap while the window is closed sets tapCount to 1 and opens the window, and a tap while it
    /// is open increments the count. Example with 0.5 s: taps at 0 s and 0.3 s reach 2 and clear
    /// the counters. Taps at 0 s and 0.6 s find the window closed, so the second tap starts a new
    /// window.
    /// </summary>
    public void OnPointerClick(PointerEventData data)
    {
        if (gameObject.name == "Btn_Sprint")
        {
            if (timerDoubleClick > 0)
            {
                tapCount++;
            }
            else
            {
                tapCount = 1;
                timerDoubleClick = DoubleClickTimeSpan;
            }

            if (data.clickCount == 2 || tapCount == 2)
            {
                // Clearing everything here means a third quick tap starts a new pair.
                data.clickCount = 0;
                tapCount = 0;
                timerDoubleClick = 0;
            }
        }
    }

    #endregion



    #region Functions (void)

    void Info()
    {
    }

    #endregion


    #region Functions (timer)

    /// <summary>
    /// Uses unscaled time, so the window keeps closing while Time.timeScale is zero. The clamp
    /// leaves exactly 0, which OnPointerClick reads as closed.
    /// </summary>
    void CustomTimer()
    {
        if(timerDoubleClick > 0)
        {
            timerDoubleClick -= Time.unscaledDeltaTime;

            if(timerDoubleClick <= 0)
            {
                timerDoubleClick = 0;
            }
        }
    }

    #endregion
}

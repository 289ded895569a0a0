using UnityEngine;

/// <summary>
/// Under Pnl_MissionComplete. Its children are the in-app adverts; one is shown at a time.
/// </summary>
public class IAS_Handler : MonoBehaviour
{
    #region Variables (private)

    int curAdvert;

    #endregion


    #region Functions (public)

    /// <summary>
    /// Shows the next advert child and tells UiManager, which stops asking each frame.
    /// </summary>
    public void FncChangeIasAdvert()
    {
        transform.GetChild(curAdvert).gameObject.SetActive(false);

        curAdvert = (curAdvert + 1) % transform.childCount;

        transform.GetChild(curAdvert).gameObject.SetActive(true);

        UiManager.Instance.FncIasAdvertChanged(true);
    }

    #endregion
}

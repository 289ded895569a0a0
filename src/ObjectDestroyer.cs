/*
 * Removes its object after LifeTime seconds, either by deactivating it so it can be reused or by
 * destroying it. Either MissionBased setting leads to the same per-frame call to Hide.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour 
{
    #region Variables (public)

    public DestroyModes DestroyMode;
    public MissionBased IsMissionBased;
    public float LifeTime = 5;

    #endregion


    #region Variables (private)

    bool flag;

    float age = 0f;

    #endregion


    #region Enum (public)

    public enum DestroyModes
    { 
        Hide,
        Destroy
    }

    public enum MissionBased
    {
        MissionIndependent,
        MissionDependent
    }

    #endregion


    #region Functions (built-in)

    void Update()
    {   
        switch (IsMissionBased)
        {
            case MissionBased.MissionIndependent:
                Hide();
                break;

            case MissionBased.MissionDependent:
                Hide();
                break;
        }
        
    }

    #endregion


    #region Functions (private)

    void Hide()
    {
        switch(DestroyMode)
        {
            case DestroyModes.Hide:
                Aging();
                break;

            case DestroyModes.Destroy:
                // The flag keeps Destroy from being scheduled again on later frames, so the delay
                // counts from the first Update.
                if (flag == false)
                { 
                    flag = true;
                    Destroy(gameObject, LifeTime);
                }
                break;
        }
    }

    #endregion


    #region Functions (private)

    /// <summary>
    /// Age counts only frames while the object is enabled and is reset in OnEnable, so each
    /// reactivation gets the full lifetime. With LifeTime 5, the object hides on the first frame
    /// after 5 s.
    /// </summary>
    void Aging()
    {
        age += Time.deltaTime;
        if(age > LifeTime)
        {
            age = 0;
            gameObject.SetActive(false);
        }
    }

    #endregion


    #region Functions (built-in)

    void OnEnable()
    {
        age = 0;
    }

    #endregion
}

using UnityEngine;

/// <summary>
/// Survives scene loads and destroys every other Immortal present when it wakes.
/// </summary>
public class Immortal : MonoBehaviour 
{
    #region Variables (private)

    Immortal instance;

    #endregion


    #region Functions (built-in)

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(instance);
        }

        Immortal[] goArray = FindObjectsOfType<Immortal>();

        if(goArray.Length > 1)
        {
            for (int i = 0; i < goArray.Length; i++)
            {
                if(goArray[i] != instance)
                {
                    // Renamed first because Destroy only takes effect at the end of the frame.
                    goArray[i].gameObject.name = "NotInstance";
                    Destroy(goArray[i].gameObject);
                }
            }
        }
    }

    #endregion
}

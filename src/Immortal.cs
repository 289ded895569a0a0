using UnityEngine;

/// <summary>
/// The first Immortal survives scene loads; when another wakes, every Immortal but the first is
/// destroyed.
/// </summary>
public class Immortal : MonoBehaviour 
{
    #region Variables (private)

    static Immortal instance;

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

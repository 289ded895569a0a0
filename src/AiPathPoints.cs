using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A traffic path point. A traffic car that reaches it goes on to one of LinkedPathPoints, picked
/// at random, so the list must not be empty.
/// </summary>
public class AiPathPoints : MonoBehaviour
{
    #region Variables (public)

    public List<Transform> LinkedPathPoints = new List<Transform>();

    #endregion
}

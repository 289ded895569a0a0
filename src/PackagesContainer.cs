/*
 * Marks the package spots listed in Packages with editor gizmos so they can be seen while laying
 * out a level.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackagesContainer : MonoBehaviour 
{
    #region Variables (public)

    public GameObject Package = null;
    public GizmoShapes GizmoShape;

    public string PackagesName          = "Package_WoodLog";
    public float DistanceFromGround     = 1f;
    public bool IsDrawGizmo             = true;
    public Color GizmoColor             = new Color32(255, 255, 255, 255);
    public float GizmoSize              = 0.1f;

    /// <summary>
    /// Filled in the Inspector; an empty list draws nothing.
    /// </summary>
    public List<Transform> Packages     = new List<Transform>();

    #endregion


    #region Enum

    public enum GizmoShapes
    {
        Cube,
        WiredCube,
        Sphere,
        WiredSphere
    }

    #endregion


    #region Functions (built-in)

    /// <summary>
    /// Unity calls this only in the editor, so nothing is drawn in a build.
    /// </summary>
    void OnDrawGizmos()
    {
        if (IsDrawGizmo)
        {
            Gizmos.color = GizmoColor;

            // Each listed transform gets the chosen shape, where GizmoSize is the cube's edge or
            // the sphere's radius. Each spot also gets a wire sphere of radius 20 around it.
            for(int i = 0; i < Packages.Count; i ++)
            {
                switch(GizmoShape)
                {
                    case GizmoShapes.Cube:
                        Gizmos.DrawCube(Packages[i].transform.position, new Vector3(GizmoSize, GizmoSize, GizmoSize));
                        break;

                    case GizmoShapes.WiredCube:
                        Gizmos.DrawWireCube(Packages[i].transform.position, new Vector3(GizmoSize, GizmoSize, GizmoSize));
                        break;

                    case GizmoShapes.Sphere:
                        Gizmos.DrawSphere(Packages[i].transform.position, GizmoSize);
                        break;

                    case GizmoShapes.WiredSphere:
                        Gizmos.DrawWireSphere(Packages[i].transform.position, GizmoSize);
                        break;
                }

                Gizmos.DrawWireSphere(Packages[i].transform.position, 20);
            }
        }
    }

    #endregion
}

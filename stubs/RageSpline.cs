// Stands in for the RageSpline asset: a spline of points, each with a position and a handle, in world
// space; RefreshMesh would rebuild the mesh; nothing is drawn here.
using System.Collections.Generic;
using UnityEngine;

public class RageSpline : MonoBehaviour
{
    /// <summary>Point positions in world space (host/tests read them).</summary>
    public readonly List<Vector3> Points = new List<Vector3>();

    /// <summary>Each point's handle (control point).</summary>
    public readonly List<Vector3> Handles = new List<Vector3>();

    public void ClearPoints()
    {
        Points.Clear();
        Handles.Clear();
    }

    public void AddPointWorldSpace(int index, Vector3 position, Vector3 outCtrl)
    {
        Points.Insert(index, position);
        Handles.Insert(index, outCtrl);
    }

    public void SetPointWorldSpace(int index, Vector3 position, Vector3 tangent)
    {
        Points[index] = position;
        Handles[index] = tangent;
    }

    public void RefreshMesh()
    {
    }
}

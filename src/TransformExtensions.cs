/*
 * Sorts a transform array in place by distance from t's position, nearest first.
 */
using UnityEngine;
using System;

public static class TransformExtensions
{
    public static void SortTransformsByDistance(this Transform t, Transform[] tArray)
    {
        Array.Sort(tArray, delegate (Transform x, Transform y)
        {
            float xD = Vector3.Distance(t.position, x.position);
            float yD = Vector3.Distance(t.position, y.position);
            // The ordering is ascending by distance. Ties return 0, and Array.Sort leaves their
            // order unspecified.
            return xD > yD ? 1 : (xD < yD ? -1 : 0);
        });
    }
}

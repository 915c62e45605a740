/*
 * Start and ReCalc each build a local Bounds box centred at the origin, measuring 100 units along
 * every axis.
 */
using UnityEngine;

[System.Serializable]
public class ClothBounds : MonoBehaviour
{
    private Mesh clothMesh;

    // Use this for initialization
    public virtual void Start()
    {
        Bounds b = new Bounds(Vector3.zero, new Vector3(100, 100, 100));
    }

    public virtual void ReCalc()
    {
        Bounds b = new Bounds(Vector3.zero, new Vector3(100, 100, 100));
    }
}

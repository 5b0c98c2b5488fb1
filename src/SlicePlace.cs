/*
 * A drop slot for a slice, holding its index and two images.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlicePlace : MonoBehaviour 
{
    [HideInInspector]
    public int sliceID;

    public Image sign;

    public Image image;
}

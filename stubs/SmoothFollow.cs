// Stands in for the SmoothFollow camera script of Unity's standard assets: the game only sets
// how far behind and how high it would follow.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public float distance;
    public float height;
}

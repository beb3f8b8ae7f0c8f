using UnityEngine;

// Holds whether the current ball may still be swiped: GameController clears it on a kick and sets
// it again for each new ball.
public class RayCastTest : MonoBehaviour
{
    public static bool canSwipCSharp;
}

using UnityEngine;

// On the ball: spins it while enabled. GameController enables it on the kick.
public class RotateAround : MonoBehaviour
{
    void Update()
    {
        // Two turns a second, top spin.
        transform.Rotate(Vector3.right * 720 * Time.deltaTime);
    }
}

using UnityEngine;

// On the player: runs him up to the ball that GameController hands him.
public class PlayerAnimation : MonoBehaviour
{
    public GameObject FootBall;

    public void kickAnimation()
    {
        // The run-up ends just before doAction pushes the ball, one second after the swipe.
        iTween.MoveTo(gameObject, FootBall.transform.position, 0.9f);
    }
}

using UnityEngine;

// On the object named and tagged "ModeController": starts play when the countdown ends, runs the
// time-attack clock, ends the round when it runs out and draws the score and the time left.
public class ModeController : MonoBehaviour
{
    public static bool isGameOver;
    public static bool isGamePaused;
    public static bool playgame;
    public GameObject GameOverPanel;
    public float timeLeft = 60;
    bool replaying;

    void Start()
    {
        // Statics outlive a scene: a new round starts clear.
        isGameOver = isGamePaused = playgame = false;
    }

    public void StartPlaying()
    {
        playgame = true;
    }

    // Sent when a replay starts: the clock holds until the replayed ball is replaced.
    public void replayy()
    {
        replaying = true;
    }

    void Update()
    {
        if (!playgame || isGameOver || !Constants.CURRENT_MODE.Equals("TimeAttackMode"))
            return;
        // A clock hit gives ten seconds back; a replay's hit gives nothing.
        if (HowBouncy.isclok && !replaying)
            timeLeft += 10;
        replaying = replaying && GameController.isreplay;
        if (isGamePaused || replaying)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            isGameOver = true;
            GameOverPanel.SetActive(true);
        }
    }

    void OnGUI()
    {
        if (!playgame || isGamePaused)
            return;
        GUI.Label(new Rect(20, 20, 200, 40), "Score: " + GameController.score);
        if (Constants.CURRENT_MODE.Equals("TimeAttackMode"))
            GUI.Label(new Rect(20, 60, 200, 40), "Time: " + timeLeft.ToString("0"));
    }
}

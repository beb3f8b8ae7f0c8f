using UnityEngine;

// On the ball: its contacts raise the flags that GameController.Update reads. The +10 marker
// sets isplus_ten, the big, medium and small targets set istarget with large, med or small, and the
// clock sets isclok; any other contact of a ball in flight is a miss.
public class HowBouncy : MonoBehaviour
{
    public static bool isplus_ten, istarget, isclok, large, med, small, miss;
    public static int mis_count;

    void Start()
    {
        // A new ball clears the last ball's result before GameController's next Update, so a hit
        // scores once.
        isplus_ten = istarget = isclok = large = med = small = miss = false;
        mis_count = 0;
    }

    void OnCollisionEnter(Collision collision)
    {
        switch (collision.gameObject.name)
        {
            case "plus_ten":
                isplus_ten = true;
                break;
            case "target":
                istarget = large = true;
                break;
            case "med_target":
                istarget = med = true;
                break;
            case "small_target":
                istarget = small = true;
                break;
            case "clok":
                isclok = true;
                break;
            default:
                // The ball spins from its kick on, so a ball at rest misses nothing.
                if (GetComponent<RotateAround>().enabled)
                    Camera.main.GetComponent<GameController>().invokeMissedReset();
                break;
        }
    }
}

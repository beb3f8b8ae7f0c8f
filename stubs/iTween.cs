// Stands in for the iTween tweening library: MoveTo and RotateTo move or turn an object evenly
// over the given time, at once for a time of 0. A new tween of the same kind replaces the last.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool turns;
    Vector3 from, to;
    float time, elapsed;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.position;
        to.x = Convert.ToSingle(args["x"]);
        to.z = Convert.ToSingle(args["z"]);
        Begin(target, false, to, Convert.ToSingle(args["time"]));
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Begin(target, false, position, time);
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.eulerAngles;
        to.y = Convert.ToSingle(args["y"]);
        Begin(target, true, to, Convert.ToSingle(args["time"]));
    }

    static void Begin(GameObject target, bool turns, Vector3 to, float time)
    {
        iTween last = target.GetComponent<iTween>();
        if (last != null && last.turns == turns)
            Destroy(last);
        iTween tween = target.AddComponent<iTween>();
        tween.turns = turns;
        tween.from = turns ? target.transform.eulerAngles : target.transform.position;
        tween.to = to;
        tween.time = time;
        if (time <= 0)
            tween.Update();
    }

    void Update()
    {
        elapsed += time > 0 ? Time.deltaTime : 0;
        float done = time > 0 ? elapsed / time : 1;
        if (turns)
            transform.eulerAngles = Vector3.Lerp(from, to, done);
        else
            transform.position = Vector3.Lerp(from, to, done);
        if (done >= 1)
            Destroy(this);
    }
}

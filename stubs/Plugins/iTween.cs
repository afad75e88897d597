// Stand-in for the iTween tweening plugin: MoveTo (local y) and ShakePosition, run by a hidden iTween component.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    float y, time, delay;
    Vector3 shake;
    bool move;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>
    /// Reads only y, time and delay, and moves local y linearly; iTween's MoveTo also takes x, z
    /// and easing, and uses world position unless islocal is set.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween t = target.AddComponent<iTween>();
        t.move = true;
        t.y = Convert.ToSingle(args["y"]);
        t.time = Convert.ToSingle(args["time"]);
        t.delay = Convert.ToSingle(args["delay"]);
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween t = target.AddComponent<iTween>();
        t.shake = amount;
        t.time = time;
    }

    void Start()
    {
        StartCoroutine(Run());
    }

    IEnumerator Run()
    {
        yield return new WaitForSeconds(delay);
        Vector3 p = transform.localPosition;
        for (float e = 0, s = 1; e < time; e += Time.deltaTime, s = -s)
        {
            transform.localPosition = move ? new Vector3(p.x, Mathf.Lerp(p.y, y, e / time), p.z) : p + shake * (s * (1 - e / time));
            yield return null;
        }
        transform.localPosition = move ? new Vector3(p.x, y, p.z) : p;
        Destroy(this);
    }
}

// Stand-in for the iTween plug-in's iTween: MoveTo/RotateTo/ScaleTo run as a component on the target that eases the value over the time and then sends the oncomplete message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // Every running tween, for iTween's rule that a new tween of a kind replaces the one running on the object.
    static readonly List<iTween> running = new List<iTween>();

    string type;
    Hashtable args;
    bool isLocal;
    float time = 1f;
    float runningTime;
    bool isRunning;
    Vector3 start;
    Vector3 end;

    /// <summary>Pairs of key and value into a Hashtable (an odd count logs an error and gives null).</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable hashTable = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length - 1; i += 2) hashTable.Add(args[i], args[i + 1]);
        return hashTable;
    }

    /// <summary>Moves the object to the world position over time seconds.</summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, Hash("position", position, "time", time), "move");
    }

    /// <summary>Rotates the object to the (world) Euler angles over time seconds.</summary>
    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        Launch(target, Hash("rotation", rotation, "time", time), "rotate");
    }

    /// <summary>Rotates the object as the arguments say: "rotation" or "x"/"y"/"z", "islocal", "time",
    /// "oncomplete" (a method name) with "oncompletetarget" (default: the object).</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "rotate");
    }

    /// <summary>Scales the object to the local scale over time seconds.</summary>
    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Hash("scale", scale, "time", time), "scale");
    }

    static void Launch(GameObject target, Hashtable args, string type)
    {
        if (target == null || args == null) return;
        iTween tween = target.AddComponent<iTween>();
        tween.type = type;
        tween.args = args;
        if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
    }

    void Start()
    {
        if (type == null) return;
        if (ConflictCheck()) return;
        start = Current();
        end = Target(start);
        if (type == "rotate")
        {
            // iTween turns the shorter way round (one turn at most is taken off each angle).
            end = new Vector3(Clerp(start.x, end.x), Clerp(start.y, end.y), Clerp(start.z, end.z));
        }
        isRunning = true;
        running.Add(this);
    }

    void Update()
    {
        if (!isRunning) return;
        float percentage = time > 0f ? runningTime / time : 1f;
        if (percentage < 1f)
        {
            Apply(new Vector3(Ease(start.x, end.x, percentage), Ease(start.y, end.y, percentage), Ease(start.z, end.z, percentage)));
            runningTime += Time.deltaTime;
        }
        else
        {
            Apply(end);
            Dispose();
            OnComplete();
        }
    }

    void OnDestroy()
    {
        running.Remove(this);
    }

    /// <summary>iTween's conflict rule: a running tween of the same kind on the object is stopped, or, when
    /// its arguments are the same as this one's, this one is dropped. Returns true when this one is dropped.</summary>
    bool ConflictCheck()
    {
        foreach (iTween other in running.ToArray())
        {
            if (other == this || other.gameObject != gameObject || other.type != type || !other.isRunning) continue;
            if (SameArgs(other.args, args))
            {
                Dispose();
                return true;
            }
            other.Dispose();
        }
        return false;
    }

    static bool SameArgs(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry entry in b)
        {
            if (!a.Contains(entry.Key)) return false;
            object value = a[entry.Key];
            if (value == null ? entry.Value != null : !value.Equals(entry.Value)) return false;
        }
        return true;
    }

    void Dispose()
    {
        isRunning = false;
        running.Remove(this);
        Destroy(this);
    }

    Vector3 Current()
    {
        Transform t = transform;
        switch (type)
        {
            case "move": return isLocal ? t.localPosition : t.position;
            case "rotate": return isLocal ? t.localRotation.eulerAngles : t.eulerAngles;
            default: return t.localScale;
        }
    }

    // The end value: the whole vector under "position"/"rotation"/"scale", else the current value
    // with the axes given under "x", "y", "z".
    Vector3 Target(Vector3 current)
    {
        string key = type == "move" ? "position" : (type == "rotate" ? "rotation" : "scale");
        if (args.Contains(key)) return (Vector3)args[key];
        float x = args.Contains("x") ? Convert.ToSingle(args["x"]) : current.x;
        float y = args.Contains("y") ? Convert.ToSingle(args["y"]) : current.y;
        float z = args.Contains("z") ? Convert.ToSingle(args["z"]) : current.z;
        return new Vector3(x, y, z);
    }

    void Apply(Vector3 value)
    {
        Transform t = transform;
        switch (type)
        {
            case "move":
                if (isLocal) t.localPosition = value; else t.position = value;
                break;
            case "rotate":
                Quaternion q = Quaternion.Euler(value.x, value.y, value.z);
                if (isLocal) t.localRotation = q; else t.rotation = q;
                break;
            default:
                t.localScale = value;
                break;
        }
    }

    // Sends "oncomplete" to "oncompletetarget" (default: this object).
    void OnComplete()
    {
        if (!args.Contains("oncomplete")) return;
        string method = args["oncomplete"] as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject target = args.Contains("oncompletetarget") ? args["oncompletetarget"] as GameObject : null;
        if (target == null) target = gameObject;
        target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    // iTween's default ease, easeOutExpo.
    static float Ease(float from, float to, float value)
    {
        return (float)((to - from) * (-Math.Pow(2, -10 * value) + 1) + from);
    }

    // iTween's clerp at value 1: the end angle moved by one turn towards the start when the two
    // lie more than half a turn apart.
    static float Clerp(float from, float to)
    {
        if (to - from < -180f) return to + 360f;
        if (to - from > 180f) return to - 360f;
        return to;
    }
}

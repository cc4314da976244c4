// Stand-in for iTween, the outside tweening script: only ValueTo on a Rect, Hash, Count and EaseType, as the
// HUD menus call them. Each tween is a component on its target that eases "from" to "to" over one second and
// sends the "onupdate" message with the current Rect each frame until it arrives.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, linear, spring, easeOutExpo }

    public Rect from, to;
    public string onupdate;
    public EaseType easetype;
    public float duration = 1f, elapsed;
    public bool finished;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        var t = (iTween)target.AddComponent(typeof(iTween));
        t.from = (Rect)args["from"];
        t.to = (Rect)args["to"];
        t.onupdate = (string)args["onupdate"];
        if (args.ContainsKey("easetype")) t.easetype = (EaseType)args["easetype"];
        if (args.ContainsKey("time")) t.duration = System.Convert.ToSingle(args["time"]);
    }

    /// <summary>The tweens still running on the target.</summary>
    public static int Count(GameObject target)
    {
        int n = 0;
        foreach (Component c in target.GetComponentsInChildren(typeof(iTween), true))
            if (c.gameObject == target && !((iTween)c).finished) n++;
        return n;
    }

    void Update()
    {
        if (finished) return;
        elapsed += Time.deltaTime;
        float k = Ease(Mathf.Clamp01(elapsed / duration));
        var r = new Rect(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k,
            from.width + (to.width - from.width) * k, from.height + (to.height - from.height) * k);
        if (elapsed >= duration) { r = to; finished = true; Destroy(this); }
        gameObject.SendMessage(onupdate, r);
    }

    float Ease(float t)
    {
        switch (easetype)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2 - t);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: { float u = t - 1; return u * u * u + 1; }
            case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
            case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
            default: return t < 0.5f ? 2 * t * t : 1 - Mathf.Pow(-2 * t + 2, 2) / 2;
        }
    }
}

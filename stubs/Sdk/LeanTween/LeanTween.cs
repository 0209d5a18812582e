// Stands in for the LeanTween tweening library's LeanTween entry point: only the float value tween, and
// cancelling the tweens of a GameObject (they stop without their completion).
// Each tween is advanced by a hidden component on its GameObject (LeanTweenRunner), so it runs in the
// engine's frame loop and dies with that GameObject.
using UnityEngine;

public class LeanTween
{
    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = new LTDescr(from, to, time);
        gameObject.AddComponent<LeanTweenRunner>().tween = tween;
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LeanTweenRunner runner in gameObject.GetComponents<LeanTweenRunner>())
        {
            runner.tween = null;
        }
    }
}

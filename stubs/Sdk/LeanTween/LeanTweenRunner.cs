// Stands in for LeanTween's update loop: a hidden component, one per tween, that advances its tween by
// Time.deltaTime each frame, calls the update with the eased value, calls the completion once at the end
// and then removes itself. A copy made by Instantiate carries no tween (the field is not serialised) and
// removes itself at once.
using UnityEngine;

internal class LeanTweenRunner : MonoBehaviour
{
    internal LTDescr tween;

    private float passed;

    void Update()
    {
        if (tween == null)
        {
            Destroy(this);
            return;
        }
        passed += Time.deltaTime;
        bool done = passed >= tween.time;
        float val = done ? tween.to : tween.ValueAt(passed / tween.time);
        if (done)
        {
            Destroy(this);
        }
        if (tween.onUpdate != null)
        {
            tween.onUpdate(val);
        }
        if (done && tween.onComplete != null)
        {
            tween.onComplete();
        }
    }
}

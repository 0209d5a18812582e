using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loops a loading-bar animation by tweening the RawImage's horizontal UV offset from startAmount
/// to endAmount over 1.5 seconds and restarting each time a tween completes.
/// </summary>
public class BarAnimationScript : MonoBehaviour
{
    public RawImage loadingBar;
    private float endAmount;
    private float startAmount = 1f;

    void Start()
    {
        AnimateProgressBar();
    }

    public void AnimateProgressBar()
    {
        LeanTween.value(gameObject, startAmount, endAmount, 1.5f).setOnUpdate((float val) =>
        {
            Rect rect = new Rect();
            rect.yMin = 0;
            rect.yMax = 1;
            rect.xMin = val;
            // The UV window is five units wide, so val 0.5 gives xMin 0.5 and xMax 5.5.
            rect.xMax = (5 + val);
            loadingBar.uvRect = rect;
        }).setOnComplete(() =>
        {
            AnimateProgressBar();
        });
    }
}

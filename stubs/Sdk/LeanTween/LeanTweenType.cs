// Stands in for LeanTween's LeanTweenType easing names: linear (the default) and the one src/ sets.
public enum LeanTweenType
{
    linear,
    easeInOutQuad
}

/// <summary>
/// Nine anchor positions on the screen
/// </summary>
public enum ScreenPosition
{
    /// <summary>
    /// Row-major order: value divided by 3 is the row, modulo 3 the column; LowerMiddle 7 is row 2,
    /// column 1.
    /// </summary>
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}

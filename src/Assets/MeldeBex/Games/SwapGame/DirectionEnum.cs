/*
 * Four move directions valued 0 to 3 in declaration order: Up, Down, Left, Right.
 */
namespace Assets.MeldeBex.Games.SwapGame
{
    enum DirectionEnum
    {
        Up,
        Down,
        Left,
        Right
    }
}

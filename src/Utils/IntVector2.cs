namespace Utils
{
    /// <summary>
    /// A mutable pair of ints, e.g. a cell index (x, y) of a grid.
    /// </summary>
    public class IntVector2
    {
        public int x;
        public int y;

        public IntVector2()
        {
        }

        public IntVector2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}

using System.Collections.Generic;

namespace MarcoFranssen.Phone.Collections
{
    /// <summary>
    /// A grid kept as one list, filled row by row with x innermost; [x, y] is the item at column x of row y.
    /// </summary>
    public class XYList<T> : List<T>
    {
        public XYList(int width, int height) : base(width * height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public T this[int x, int y]
        {
            get { return this[y * Width + x]; }
        }
    }
}

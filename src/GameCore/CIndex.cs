/*
 * Holds a pair of integer grid coordinates that compare by value and copy by value through
 * DeepCopy.
 */
namespace GameCore
{
    public class CIndex : IDeepCopy
    {
        public int x;
        public int y;
        public CIndex()
        {
        }
        public CIndex(int a, int b)
        {
            x = a;
            y = b;
        }
        public void SetValue(int a, int b)
        {
            x = a;
            y = b;
        }
        static public void Swap(ref CIndex a, ref CIndex b)
        {
            // Exchanges the callers' references; the coordinates stored in either object are not
            // touched.
            CIndex t = a;
            a = b;
            b = t;
        }
        public bool Equals(CIndex ret)
        {
            return (this.x == ret.x && this.y == ret.y);
        }
        public object DeepCopy()
        {
            return new CIndex(this.x, this.y);
        }
        /// <summary>
        /// Declared with new rather than override, so the bracketed form is used only when the call
        /// is made through a CIndex-typed reference.
        /// </summary>
        public new string ToString()
        {
            return "[" + this.x.ToString() + ", " + this.y.ToString() + "]";
        }
    }
}

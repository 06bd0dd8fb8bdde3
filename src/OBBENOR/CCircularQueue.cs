namespace OBBENOR
{
    /// <summary>
    /// A fixed-capacity ring queue. A position is a physical slot of the ring; an index is the
    /// offset from the head (index 0 is Front). CTimerMgr keeps it full and rotates it with
    /// Pop then Push, so a timer's slot position stays valid while its index moves.
    /// </summary>
    public class CCircularQueue<T>
    {
        private T[] m_aItems = new T[0];
        private int m_nHead = 0;
        private int m_nSize = 0;

        public bool Init(int nCapacity)
        {
            if (nCapacity <= 0)
            {
                return false;
            }

            m_aItems = new T[nCapacity];
            m_nHead = 0;
            m_nSize = 0;
            return true;
        }

        public bool Push(T oItem)
        {
            if (m_nSize >= m_aItems.Length)
            {
                return false;
            }

            m_aItems[(m_nHead + m_nSize) % m_aItems.Length] = oItem;
            ++m_nSize;
            return true;
        }

        public bool Pop()
        {
            if (m_nSize <= 0)
            {
                return false;
            }

            m_aItems[m_nHead] = default(T);
            m_nHead = (m_nHead + 1) % m_aItems.Length;
            --m_nSize;
            return true;
        }

        public T Front
        {
            get { return this[0]; }
        }

        public int Size()
        {
            return m_nSize;
        }

        public T this[int nIndex]
        {
            get { return m_aItems[Index2Pos(nIndex)]; }
            set { m_aItems[Index2Pos(nIndex)] = value; }
        }

        public int Index2Pos(int nIndex)
        {
            return (m_nHead + nIndex) % m_aItems.Length;
        }

        public int Pos2Index(int nPos)
        {
            return (nPos - m_nHead + m_aItems.Length) % m_aItems.Length;
        }
    }
}

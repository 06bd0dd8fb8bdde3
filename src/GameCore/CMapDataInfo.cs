/*
 * Records a map's width and height and maps a cell coordinate to a slot and a bit position, with
 * cells taken in row-major order and 30 cells to a slot. Init accepts the dimensions only when
 * they match the element count of the given array.
 */
using GameCore;

namespace GameCore
{
    public class CMapDataInfo : IDeepCopy
    {
        public CMapDataInfo()
        {
        }
        public CMapDataInfo(int rWidth, int rHeight)
        {
            m_nWidth = rWidth;
            m_nHeight = rHeight;
            int temp = (m_nWidth * m_nHeight) / 30;
            if ((m_nWidth * m_nHeight) % 30 != 0)
            {
                temp++;
            }
        }
        ~CMapDataInfo()
        {
        }
        public bool Init(int rWidth, int rHight, bool[,] mapData)
        {           
            // Length counts every element of the 2D array, so a 4 by 5 array passes only when
            // width times height is 20.
            if (rWidth * rHight != mapData.Length)
            {
                return false;
            }
            m_nWidth = rWidth;
            m_nHeight = rHight;
            int temp = (m_nWidth * m_nHeight) / 30;
            if ((m_nWidth * m_nHeight) % 30 != 0)
            {
                temp++;
            }
            return true;
        }
        public int GetWidth()
        {
            return m_nWidth;
        }
        public int GetHeight()
        {
            return m_nHeight;
        }
        public void GetRealIndex(int idx, int idy, out int arrayIdx, out int bitIdx)
        {           
            // For example, with width 10, cell (3, 4) gives nIndex 43, slot 1 and bit 30 - 13 =
            // 17, so bitIdx always lies in 1 to 30.
            int nIndex = idy * m_nWidth + idx;
            arrayIdx = nIndex / 30;
            bitIdx = 30 - nIndex % 30;
        }
        public object DeepCopy()
        {
            CMapDataInfo ret = new CMapDataInfo();
            ret.m_nWidth = m_nWidth;
            ret.m_nHeight = m_nHeight;
            return ret;
        }
        private int m_nWidth;
        private int m_nHeight;
    }
}

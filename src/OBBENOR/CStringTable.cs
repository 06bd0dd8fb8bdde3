using System;
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// 字符串表
    /// 字符串保存在字符串表中，索引保存在主存储结构中
    /// </summary>
    public class CStringTable
    {
        /// <summary>
        /// Slot 0 always holds the empty string, so index 0 means both "empty" and "not found" for
        /// callers.
        /// </summary>
        public CStringTable()
        {
            m_oVecStringTable.Add(string.Empty);
            m_oMapString2Index[string.Empty] = 0;
        }

        /// <summary>
        /// 读取字符串,字符需要是utf8
        /// </summary>
        /// <param name="roString"></param>
        /// <returns></returns>
        public uint AddString(string roString)
        {
            // A string that is already present returns its existing index.
            uint dwIndex = 0;
            if (m_oMapString2Index.TryGetValue(roString, out dwIndex))
            {
                return dwIndex;
            }
           
            m_oVecStringTable.Add(roString);
            dwIndex = (uint)m_oVecStringTable.Count - 1;
            m_oMapString2Index[roString] = dwIndex;

            return dwIndex;
        }

        /// <summary>
        /// 由字符串获取下标
        /// </summary>
        /// <param name="roString"></param>
        /// <returns></returns>
        public uint GetIndex(string roString)
        {
            uint dwIndex = 0;
            if (!m_oMapString2Index.TryGetValue(roString, out dwIndex))
            {
                return 0;
            }
            return dwIndex;
        }

        /// <summary>
        /// get string by index
        /// </summary>
        /// <param name="dwIndex"></param>
        /// <returns></returns>
        public string GetString(uint dwIndex)
        {
            // An out-of-range index falls back to slot 0, the empty string, and never throws.
            if (dwIndex >= m_oVecStringTable.Count)
            {
                return m_oVecStringTable[0];
            }

            return m_oVecStringTable[(int)dwIndex];
        }

        #region private

        private SortedDictionary<string, uint> m_oMapString2Index = new SortedDictionary<string, uint>();           ///<字符串到下标的映射表
        private List<string> m_oVecStringTable = new List<string>();   ///<字符串表
        #endregion
    }
}

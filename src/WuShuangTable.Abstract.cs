/*
 * Holds WuShuangTable's state: the loader inputs, the file name that actually loaded, load flags,
 * two-way key/line maps, the loaded entries, and the index type used when binary data is split
 * across chunk files.
 */
using System.Collections.Generic;
using OBBENOR;

public partial class WuShuangTable
{
    /// <summary>
    /// Chunk index: for each chunk number, a loaded flag and an entry count; for each key, its line
    /// and chunk number.
    /// </summary>
    public class WuShuangTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort,bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
    }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;

    private bool m_bRealLoad = false;

    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;
    private WuShuangTableAbstract m_oTableAbstract;

    /// <summary>
    /// Filled together with m_oMapLine2Key, so each map is the inverse of the other.
    /// </summary>
    private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
	private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();

    private SortedDictionary<byte, WuShuangCfg> m_oMapCfg = new SortedDictionary<byte, WuShuangCfg>();

    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}

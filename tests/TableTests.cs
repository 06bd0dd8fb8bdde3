// The data tables through CTableMgr: the shipped text tables (runner/Resources/Tables) with a few
// tables of tests/Data/tables laid over them, loaded from text and from the binary form that
// CTableMgr.CreateAllOctetsFile makes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using OBBENOR;
using Xunit;

/// <summary>
/// xUnit creates a new instance for each test, so each test gets its own temporary folder, which
/// Dispose deletes.
/// </summary>
public class TableTests : IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits with no dashes, keeping the folder name free of
    /// separators.
    /// </summary>
    private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "tabletests-" + Guid.NewGuid().ToString("N"));

    /// <summary>Reads the tables straight from the folder, as text or as bytes.</summary>
    private class DiskFileReader : IFileReader
    {
        /// <summary>
        /// A missing file reads as an empty string, not as an exception.
        /// </summary>
        public string ReadFile(string strPath)
        {
            return File.Exists(strPath) ? File.ReadAllText(strPath) : string.Empty;
        }

        public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream)
        {
            // Returns false without touching the stream, so a missing binary can be told apart
            // from an empty one.
            if (!File.Exists(strFilePath))
            {
                return false;
            }
            roOctetsStream.PushBack(File.ReadAllBytes(strFilePath));
            return true;
        }
    }

    /// <summary>
    /// CallerFilePath fixes the source folder at compile time, so the shipped and test data are
    /// found whatever the working directory.
    /// </summary>
    private static string _Source([CallerFilePath] string strFile = "")
    {
        return Path.GetDirectoryName(strFile);
    }

    private static string _Shipped()
    {
        return Path.Combine(_Source(), "..", "runner", "Resources", "Tables");
    }

    /// <summary>The shipped text tables, then tests/Data/tables over them, then the given files.</summary>
    private string _Tables(params string[] oFiles)
    {
        // Later copies overwrite earlier ones, so test tables replace shipped tables of the same
        // relative path, and the given files replace both.
        _Copy(_Shipped(), "*.txt");
        _Copy(Path.Combine(_Source(), "Data", "tables"), "*.txt");
        // The arguments are path and content pairs; a trailing unpaired argument is ignored
        // because i + 1 must be less than the length.
        for (int i = 0; i + 1 < oFiles.Length; i += 2)
        {
            File.WriteAllText(Path.Combine(m_strDir, "Tables", oFiles[i]), oFiles[i + 1]);
        }
        return m_strDir + Path.DirectorySeparatorChar;
    }

    private void _Copy(string strFrom, string strPattern)
    {
        foreach (string strFile in Directory.GetFiles(strFrom, strPattern, SearchOption.AllDirectories))
        {
            // Keeps each file's subfolder under Tables, so a file such as battle/Drop.txt lands
            // where the manager looks for it.
            string strTo = Path.Combine(m_strDir, "Tables", Path.GetRelativePath(strFrom, strFile));
            Directory.CreateDirectory(Path.GetDirectoryName(strTo));
            File.Copy(strFile, strTo, true);
        }
    }

    private static CTableMgr _Load(string strDir, bool bRealLoad, bool bIsTabFile)
    {
        CTableMgr oMgr = new CTableMgr();
        // The same "and" reappears as the "_and" name suffix that the split-table test gives the
        // binaries it renames.
        Assert.True(oMgr.Init(strDir, new DiskFileReader(), bRealLoad, "and", bIsTabFile));
        return oMgr;
    }

    private static byte[] _Bytes<K, V>(SortedDictionary<K, V> oMap)
    {
        COctetsStream os = new COctetsStream();
        os.Marshal(oMap);
        // Data() is cut to Size(), so only the marshalled bytes are compared.
        return os.Data()[..(int)os.Size()];
    }

    public void Dispose()
    {
        if (Directory.Exists(m_strDir))
        {
            Directory.Delete(m_strDir, true);
        }
    }

    [Fact]
    public void ShippedBinaryTablesAreMadeFromTheShippedText()
    {
        _Copy(_Shipped(), "*.txt");
        // Only the shipped text is copied here, so the binaries made can be checked byte for byte
        // against the shipped ones.
        Assert.True(_Load(m_strDir + Path.DirectorySeparatorChar, true, true).CreateAllOctetsFile());

        // The pattern matches both X.txt.bytes and numbered parts such as X.txt1.bytes.
        string[] oMade = Directory.GetFiles(Path.Combine(m_strDir, "Tables"), "*.txt*.bytes", SearchOption.AllDirectories);
        Assert.Equal(oMade.Length, Directory.GetFiles(_Shipped(), "*.txt*.bytes", SearchOption.AllDirectories).Length);
        foreach (string strMade in oMade)
        {
            string strRel = Path.GetRelativePath(Path.Combine(m_strDir, "Tables"), strMade);
            string strShipped = Path.Combine(_Shipped(), strRel);
            Assert.True(File.Exists(strShipped) && File.ReadAllBytes(strShipped).AsSpan().SequenceEqual(File.ReadAllBytes(strMade)),
                strRel + " is not made from the text table beside it (run runner/TableBuild)");
        }
    }

    [Fact]
    public void TextAndBinaryTablesLoadEqualAndFindRows()
    {
        string strDir = _Tables();
        CTableMgr oText = _Load(strDir, true, true);
        Assert.True(oText.CreateAllOctetsFile());
        // This manager loads the binaries made from the text; RealLoadAll then reads them all, so
        // the marshalled maps can be compared with the text load.
        CTableMgr oBinary = _Load(strDir, false, false);
        Assert.True(oBinary.RealLoadAll());

        Assert.Equal(_Bytes(oText.BaseItemTable.GetAllItemConf()), _Bytes(oBinary.BaseItemTable.GetAllItemConf()));
        Assert.Equal(_Bytes(oText.DropTable.GetAllDropConf()), _Bytes(oBinary.DropTable.GetAllDropConf()));
        Assert.Equal(_Bytes(oText.GlobalTable.GetAllGlobalCfg()), _Bytes(oBinary.GlobalTable.GetAllGlobalCfg()));

        ItemConf oItem = oBinary.BaseItemTable.GetItemConf(1001);
        Assert.Equal("金疮药", oItem.m_strItemName);
        Assert.Equal(EHeroType.EHERO_TYPE_AGILITY, oItem.m_eHeroType);
        Assert.Equal((byte)3, oItem.m_btQuality);
        Assert.Equal(150u, oItem.m_dwSellPrice);
        Assert.Equal(EHeroType.EHERO_TYPE_INVALIDE, oBinary.BaseItemTable.GetItemConf(1002).m_eHeroType);
        // Item 1003 is absent from the tables; the OnlineRewards test depends on this.
        Assert.Null(oBinary.BaseItemTable.GetItemConf(1003));

        // The row without a DropID adds its item to drop 7.
        DropConf oDrop = oBinary.DropTable.GetDropConf(7);
        Assert.Equal(100, oDrop.m_nGold);
        Assert.Equal(0.25, oDrop.m_dLossParam);
        // The drop rows keep their order: items 1001 then 1002.
        Assert.Equal(new uint[] { 1001, 1002 }, oDrop.m_oVecDropsItem.ConvertAll(o => o.m_dwItemID));
        Assert.Equal((ushort)10000, oDrop.m_oVecDropsItem[1].m_wItemProb1);
        Assert.Equal(-3, oBinary.DropTable.GetDropConf(8).m_nGold);
        Assert.Empty(oBinary.DropTable.GetDropConf(8).m_oVecDropsItem);

        Assert.NotNull(oBinary.GlobalTable.GetGlobalCfg(1));
    }

    [Fact]
    public void SplitBinaryTableUnderTheSuffixedNameFindsEveryPart()
    {
        uint dwFileCount = DropTable.FileCount;
        // FileCount is static; the finally block restores it for other tests.
        DropTable.FileCount = 2;
        try
        {
            string strDir = _Tables();
            Assert.True(_Load(strDir, true, true).CreateAllOctetsFile());
            // The summary and its two parts ship only under the suffixed name.
            string strBase = Path.Combine(strDir, "Tables", "battle", "Drop");
            foreach (string strPart in new[] { "", "1", "2" })
            {
                // Moves the summary ("") and parts 1 and 2 to their "_and" names.
                File.Move(strBase + ".txt" + strPart + ".bytes", strBase + "_and.txt" + strPart + ".bytes");
            }

            // Drops 7 and 8 lie in parts 1 and 2: each lookup reads its part, then the full load
            // reads them all again.
            CTableMgr oMgr = _Load(strDir, false, false);
            Assert.Equal(100, oMgr.DropTable.GetDropConf(7).m_nGold);
            Assert.Equal(-3, oMgr.DropTable.GetDropConf(8).m_nGold);
            // Keys come back sorted, 7 then 8, whichever part each one came from.
            Assert.Equal(new ushort[] { 7, 8 }, oMgr.DropTable.GetAllDropConf().Keys);
        }
        finally
        {
            DropTable.FileCount = dwFileCount;
        }
    }

    [Fact]
    public void MeridianRowReadsItsMortalRateAward()
    {
        // The first row holds short headers, the second holds column names, and the rows after
        // that are data.
        string strDir = _Tables("Meridian.txt", "role\tindex\tmortal\r\nRoleID\tMeridianIndex\tMortalRate_award\r\n1\t1\t30\r\n");
        Assert.Equal(30, _Load(strDir, false, true).MeridianTable.GetMeridianCfg(1).m_oMeridiansVector[0].m_nMortalRate_award);
    }

    [Fact]
    public void UnknownEnumNameFailsTheTableLoad()
    {
        string strHeader = "item\thero\r\nItemID\tHeroType\r\n";
        string strDir = _Tables("item/item.txt", strHeader + "1\tEHERO_TYPE_CONTROL\r\n");
        Assert.True(_Load(strDir, false, true).BaseItemTable.RealLoad());

        // Adding the EHERO_TYPE_HEALER row to the valid EHERO_TYPE_CONTROL row makes the load
        // fail.
        File.WriteAllText(Path.Combine(strDir, "Tables", "item", "item.txt"), strHeader + "1\tEHERO_TYPE_CONTROL\r\n2\tEHERO_TYPE_HEALER\r\n");
        CTableMgr oMgr = _Load(strDir, false, true);
        Assert.False(oMgr.BaseItemTable.RealLoad());
    }

    [Fact]
    public void LfTableKeepsItsOneCellLines()
    {
        // The empty line between 7 and 8 yields no row.
        string strDir = _Tables("battle/Drop.txt", "drop\nDropID\n7\n\n8\n");
        CTableMgr oMgr = _Load(strDir, false, true);
        Assert.Equal(new ushort[] { 7, 8 }, oMgr.DropTable.GetAllDropConf().Keys);
    }

    [Fact]
    public void LastLineWithoutALineBreakKeepsItsLastCell()
    {
        // The last row has no line break; its gold still reads -3.
        string strDir = _Tables("battle/Drop.txt", "drop\tgold\r\nDropID\tGold\r\n7\t100\r\n8\t-3");
        CTableMgr oMgr = _Load(strDir, false, true);
        Assert.Equal(100, oMgr.DropTable.GetDropConf(7).m_nGold);
        Assert.Equal(-3, oMgr.DropTable.GetDropConf(8).m_nGold);
    }

    [Fact]
    public void KeyRepeatedAfterAnotherKeyFailsTheTableLoad()
    {
        // The consecutive 7s load as one key; the load fails only because 7 comes back after 8.
        string strDir = _Tables("battle/Drop.txt", "drop\titem\r\nDropID\tItemID\r\n7\t1\r\n7\t2\r\n8\t3\r\n7\t4\r\n");
        Assert.False(_Load(strDir, false, true).DropTable.RealLoad());
    }

    [Fact]
    public void OnlineRewardOfAnUnknownItemFailsTheCheck()
    {
        string strDir = _Tables("common/OnlineRewards.txt", "day\tminute\titem\tcount\r\nDay\tMinute\tItemID\tItemCount\r\n1\t5\t1003\t2\r\n");
        // The whole Init fails, because the check runs while everything is loaded.
        Assert.False(new CTableMgr().Init(strDir, new DiskFileReader(), true, "and", true));
    }

    [Fact]
    public void TruncatedBinaryTableFailsToLoad()
    {
        string strDir = _Tables();
        Assert.True(_Load(strDir, true, true).CreateAllOctetsFile());
        string strBytes = Path.Combine(strDir, "Tables", "battle", "Drop.txt.bytes");
        byte[] pData = File.ReadAllBytes(strBytes);
        // Removing just the last byte makes the binary load fail.
        File.WriteAllBytes(strBytes, pData[..(pData.Length - 1)]);

        CTableMgr oMgr = _Load(strDir, false, false);
        Assert.False(oMgr.DropTable.RealLoad());
    }
}

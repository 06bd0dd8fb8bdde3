// Makes the binary tables the client reads (Tables/<name>.txt.bytes) from the text tables beside
// them, through the game's own CTableMgr: every table is loaded from text, then
// CTableMgr.CreateAllOctetsFile writes each one next to its text file.
//
// Usage: Runner --build-tables DIR   (DIR: the Resources folder, e.g. runner/Resources)
using System;
using System.IO;
using OBBENOR;

public static class TableBuilder
{
    /// <summary>Reads the tables straight from the folder, as text or as bytes.</summary>
    public class DiskFileReader : IFileReader
    {
        public string ReadFile(string strPath)
        {
            return File.Exists(strPath) ? File.ReadAllText(strPath) : string.Empty;
        }

        public bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream)
        {
            if (!File.Exists(strFilePath))
            {
                return false;
            }
            roOctetsStream.PushBack(File.ReadAllBytes(strFilePath));
            return true;
        }
    }

    public static int Build(string strResources)
    {
        string strDir = Path.GetFullPath(strResources).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;

        CTableMgr oTableMgr = new CTableMgr();
        if (!oTableMgr.Init(strDir, new DiskFileReader(), true, "and", true))
        {
            Console.Error.WriteLine("build-tables: loading the text tables under {0} failed", strDir);
            return 1;
        }

        // CreateOctetsFile opens its files without truncating them, so old ones go first (split
        // tables write Name.txt.bytes and the parts Name.txt1.bytes, Name.txt2.bytes...).
        foreach (string strOld in Directory.GetFiles(Path.Combine(strDir, "Tables"), "*.txt*.bytes", SearchOption.AllDirectories))
        {
            File.Delete(strOld);
        }
        if (!oTableMgr.CreateAllOctetsFile())
        {
            Console.Error.WriteLine("build-tables: writing the binary tables failed");
            return 1;
        }
        Console.WriteLine("build-tables: done");
        return 0;
    }
}

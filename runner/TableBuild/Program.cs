// Makes the binary tables the client reads from the text tables: loads every table of CTableMgr
// from text (Tables/<name>.txt under the given Resources folder) and writes each one's
// Tables/<name>.txt.bytes with CTableMgr.CreateAllOctetsFile.
//
// Usage: TableBuild <Resources folder>
using System;
using System.IO;
using OBBENOR;

public static class Program
{
    /// <summary>
    /// Reads the text tables straight from disk; a missing file reads as empty.
    /// </summary>
    private class DiskFileReader : IFileReader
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
            byte[] data = File.ReadAllBytes(strFilePath);
            roOctetsStream.PushBack(data, (uint)data.Length);
            return true;
        }
    }

    public static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.Error.WriteLine("Usage: TableBuild <Resources folder>");
            return 2;
        }
        string dir = Path.GetFullPath(args[0]).TrimEnd('/') + "/";

        // Old binaries go first, so no part of an earlier split remains (a split table writes
        // <name>.txt.bytes and its parts <name>.txt1.bytes, <name>.txt2.bytes...).
        foreach (string old in Directory.GetFiles(Path.Combine(dir, "Tables"), "*.txt*.bytes", SearchOption.AllDirectories))
        {
            File.Delete(old);
        }

        CTableMgr tableMgr = new CTableMgr();
        if (!tableMgr.Init(dir, new DiskFileReader(), true, "ios", true))
        {
            Console.Error.WriteLine("TableBuild: loading the text tables failed");
            return 1;
        }
        if (!tableMgr.CreateAllOctetsFile())
        {
            Console.Error.WriteLine("TableBuild: writing the binary tables failed");
            return 1;
        }
        Console.WriteLine("TableBuild: binary tables written under {0}Tables", dir);
        return 0;
    }
}

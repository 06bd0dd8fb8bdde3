/*
 * Declares the delegates and small structs that connect Lua to C#. These are function signatures
 * that take a raw Lua state pointer, the state for reading a chunk, per-argument extraction data
 * for method calls, and Lua thread status codes.
 */
using System;

namespace LuaInterface
{
    internal delegate object ExtractValue(IntPtr luaState, int stackPos);

    public delegate int LuaCSFunction(IntPtr luaState);

    /// <summary>
    /// Takes ReaderInfo and size by ref, so the reader can update chunkData and finished between
    /// successive calls.
    /// </summary>
    public delegate string LuaChunkReader(IntPtr luaState, ref ReaderInfo data, ref uint size);

    public delegate int LuaFunctionCallback(IntPtr luaState);

    public delegate byte[] ReadLuaFile(string name);

    public interface ILuaGeneratedType
    {
        LuaTable __luaInterface_getLuaTable();
    }

    internal struct LuaClassType
    {
        public Type klass;
        public Type[][] returnTypes;
    }

    /// <summary>
    /// Codes start at 1, so no member has the value 0.
    /// </summary>
    public enum LuaThreadStatus
    {
        LUA_YIELD       = 1,
        LUA_ERRRUN      = 2,
        LUA_ERRSYNTAX   = 3,
        LUA_ERRMEM      = 4,
        LUA_ERRERR      = 5,
    }

    internal struct MethodArgs
    {
        public int index;
        public ExtractValue extractValue;
        public bool isParamsArray;
        public Type paramsArrayType;
    }

    public struct ReaderInfo
    {
        public string chunkData;
        public bool finished;
    }
}

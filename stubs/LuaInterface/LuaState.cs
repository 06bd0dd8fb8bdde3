// Stands in for ulua's LuaInterface.LuaState, LuaFunction, LuaTable, LuaStatic and exceptions,
// handing on to NLua (Lua 5.4; ulua ran LuaJIT, i.e. Lua 5.1).
//
// As in ulua, every Lua function that reaches C# is a LuaInterface.LuaFunction, whether it comes
// as an argument of a C# method called from Lua, as a result of a Lua call, or read from a
// global: the game tests `x is LuaFunction` on values typed object. NLua itself hands over
// NLua.LuaFunction, so LuaState installs a small Lua-side hook on NLua's method and constructor
// call metatables ("luaNet_function", "luaNet_class") that turns function arguments into
// LuaInterface.LuaFunction objects first (one per Lua function, so the same function is the same
// object), except where the method called takes a delegate there: NLua makes that delegate.
// Values going the other way are unwrapped, so Lua sees its own functions and tables again.
// Numbers that Lua returns or that C# reads from Lua come as double, as in ulua (LuaJIT has no
// integer subtype); arguments of C# methods called from Lua are converted by NLua, and what such
// a call throws comes to the Lua caller as a Lua error, as in ulua.
//
// Lua files are read through LuaStatic.Load (ulua's hook, here fixed) from Resources: the name
// "corelua/init" (a trailing ".lua" is optional) is the TextAsset "corelua/init.lua", i.e. the file
// corelua/init.lua.txt or corelua/init.lua.bytes under Resources.RootPath. `require` uses the same
// loader, and Lua's print goes to UnityEngine.Debug.Log.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace LuaInterface
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
        public LuaException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class LuaScriptException : LuaException
    {
        public LuaScriptException(string message, string source) : base(message)
        {
            Source = source;
        }

        public LuaScriptException(Exception innerException, string source) : base(innerException.Message, innerException)
        {
            Source = source;
        }
    }

    /// <summary>Stands for ulua's hook for reading Lua files, fixed to read them from Resources.</summary>
    internal static class LuaStatic
    {
        internal static byte[] Load(string name)
        {
            string path = name.EndsWith(".lua", StringComparison.Ordinal) ? name : name + ".lua";
            UnityEngine.TextAsset ta = UnityEngine.Resources.Load(path, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
            return ta == null ? null : ta.bytes;
        }
    }

    public class LuaState : IDisposable
    {
        private const string HookScript = @"
local wrapNative, delegateArgs, log, loadChunk = ...
local reg = debug.getregistry()
local callNative = reg['luaNet_function'].__call
local cache = {}
local function wrap(f)
  local w = cache[f]
  if w == nil then
    w = callNative(wrapNative, f)
    cache[f] = w
  end
  return w
end
local masks = setmetatable({}, { __mode = 'k' })
local function hook(mt)
  if mt == nil or mt.__call == nil then return end
  local orig = mt.__call
  mt.__call = function(self, ...)
    local n = select('#', ...)
    local args = table.pack(...)
    local any = false
    for i = 1, n do
      if type(args[i]) == 'function' then any = true break end
    end
    if not any then return orig(self, ...) end
    local mask = masks[self]
    if mask == nil then
      mask = callNative(delegateArgs, self) or ''
      masks[self] = mask
    end
    for i = 1, n do
      if type(args[i]) == 'function' and mask:sub(i, i) ~= '1' then args[i] = wrap(args[i]) end
    end
    return orig(self, table.unpack(args, 1, n))
  end
end
hook(reg['luaNet_function'])
hook(reg['luaNet_class'])
print = function(...)
  local t = {}
  for i = 1, select('#', ...) do t[#t + 1] = tostring((select(i, ...))) end
  log(table.concat(t, '\t'))
end
table.insert(package.searchers, 2, function(name)
  local chunk = loadChunk(name)
  if chunk == nil then return '\n\tno file in LuaStatic.Load for ' .. name end
  return chunk
end)
return wrap
";

        internal readonly NLua.Lua m_lua;
        private readonly NLua.LuaFunction m_wrap;
        private static readonly Dictionary<NLua.Lua, LuaState> s_states = new Dictionary<NLua.Lua, LuaState>();
        private static readonly KeraLua.LuaFunction s_guardedCall = GuardedCall;

        public LuaState()
        {
            m_lua = new NLua.Lua();
            m_lua.State.Encoding = Encoding.UTF8;
            m_lua.LoadCLRPackage();
            m_lua.State.GetMetaTable("luaNet_function");
            m_lua.State.PushCFunction(s_guardedCall);
            m_lua.State.SetField(-2, "__call");
            m_lua.State.Pop(1);
            lock (s_states)
                s_states[m_lua] = this;
            NLua.LuaFunction hook = m_lua.LoadString(HookScript, "LuaInterface");
            m_lua.RegisterFunction("__luainterface_wrap", typeof(LuaFunction).GetMethod("FromNative", BindingFlags.Static | BindingFlags.NonPublic));
            m_lua.RegisterFunction("__luainterface_args", typeof(LuaState).GetMethod("DelegateArgs", BindingFlags.Static | BindingFlags.NonPublic));
            m_lua.RegisterFunction("__luainterface_log", typeof(LuaState).GetMethod("LuaLog", BindingFlags.Static | BindingFlags.NonPublic));
            m_lua.RegisterFunction("__luainterface_load", this, typeof(LuaState).GetMethod("LoadChunk", BindingFlags.Instance | BindingFlags.NonPublic));
            object[] r = hook.Call(m_lua["__luainterface_wrap"], m_lua["__luainterface_args"], m_lua["__luainterface_log"], m_lua["__luainterface_load"]);
            m_wrap = (NLua.LuaFunction)r[0];
            m_lua.DoString("__luainterface_wrap = nil __luainterface_args = nil __luainterface_log = nil __luainterface_load = nil");
        }

        public object this[string fullPath]
        {
            get { return ToCS(m_lua[fullPath]); }
            set { m_lua[fullPath] = ToLua(value); }
        }

        public object[] DoString(string chunk)
        {
            return DoString(chunk, "chunk");
        }

        public object[] DoString(string chunk, string chunkName)
        {
            try
            {
                return ToCS(m_lua.DoString(chunk, chunkName));
            }
            catch (NLua.Exceptions.LuaException e)
            {
                throw new LuaScriptException(e, chunkName);
            }
        }

        public object[] DoString(byte[] chunk, string chunkName)
        {
            try
            {
                return ToCS(m_lua.DoString(chunk, chunkName));
            }
            catch (NLua.Exceptions.LuaException e)
            {
                throw new LuaScriptException(e, chunkName);
            }
        }

        /// <summary>Runs a Lua file read through LuaStatic.Load; null (and an error logged) when there is none.</summary>
        public object[] DoFile(string fileName)
        {
            byte[] bytes = LuaStatic.Load(fileName);
            if (bytes == null)
            {
                UnityEngine.Debug.LogError(string.Format("Loader lua file failed: {0}", fileName));
                return null;
            }
            return DoString(bytes, ChunkName(fileName));
        }

        public LuaFunction GetFunction(string fullPath)
        {
            return this[fullPath] as LuaFunction;
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            lock (s_states)
                s_states.Remove(m_lua);
            m_lua.Dispose();
        }

        private static string ChunkName(string fileName)
        {
            return "@" + (fileName.EndsWith(".lua", StringComparison.Ordinal) ? fileName : fileName + ".lua");
        }

        private NLua.LuaFunction LoadChunk(string name)
        {
            byte[] bytes = LuaStatic.Load(name.Replace('.', '/'));
            if (bytes == null)
                return null;
            string text = Encoding.UTF8.GetString(bytes);
            if (text.Length > 0 && text[0] == '\uFEFF')
                text = text.Substring(1);
            return m_lua.LoadString(text, ChunkName(name));
        }

        /// <summary>
        /// For the method or constructor Lua is calling: one character per Lua argument position,
        /// '1' where some overload takes a delegate there (the plain Lua function must go through,
        /// for NLua to make the delegate).
        /// </summary>
        private static string DelegateArgs(object callee)
        {
            const BindingFlags np = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            List<KeyValuePair<MethodBase, int>> candidates = new List<KeyValuePair<MethodBase, int>>();
            Delegate d = callee as Delegate;
            if (d != null && d.Target != null && d.Target.GetType().FullName == "NLua.Method.LuaMethodWrapper")
            {
                object w = d.Target;
                Type wt = w.GetType();
                bool isStatic = (bool)wt.GetField("_isStatic", np).GetValue(w);
                object target = wt.GetField("_target", np).GetValue(w);
                int offset = isStatic || target != null ? 0 : 1;
                MethodInfo[] members = wt.GetField("_members", np).GetValue(w) as MethodInfo[];
                MethodBase method = wt.GetField("_method", np).GetValue(w) as MethodBase;
                if (members != null)
                    foreach (MethodInfo m in members)
                        candidates.Add(new KeyValuePair<MethodBase, int>(m, offset));
                if (method != null)
                    candidates.Add(new KeyValuePair<MethodBase, int>(method, offset));
            }
            else if (callee != null && callee.GetType().FullName == "NLua.ProxyType")
            {
                Type t = callee.GetType().GetProperty("UnderlyingSystemType").GetValue(callee) as Type;
                if (t != null)
                    foreach (ConstructorInfo c in t.GetConstructors())
                        candidates.Add(new KeyValuePair<MethodBase, int>(c, 0));
            }
            List<char> mask = new List<char>();
            foreach (KeyValuePair<MethodBase, int> kv in candidates)
            {
                ParameterInfo[] ps = kv.Key.GetParameters();
                for (int i = 0; i < ps.Length; i++)
                {
                    int pos = i + kv.Value;
                    while (mask.Count <= pos)
                        mask.Add('0');
                    if (typeof(Delegate).IsAssignableFrom(ps[i].ParameterType))
                        mask[pos] = '1';
                }
            }
            return new string(mask.ToArray());
        }

        /// <summary>
        /// NLua's call of a C# method from Lua, with what it throws (NLua lets an argument that
        /// does not convert through) raised as a Lua error at the Lua caller, as ulua does.
        /// </summary>
        private static int GuardedCall(IntPtr state)
        {
            string error;
            try
            {
                return NLua.MetaFunctions.ExecuteDelegateFunction(state);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            KeraLua.Lua lua = KeraLua.Lua.FromIntPtr(state);
            // Level 1 is the hook's __call (HookScript), level 2 the Lua line that called.
            lua.Where(2);
            lua.PushString(error);
            lua.Concat(2);
            return lua.Error();
        }

        private static void LuaLog(string text)
        {
            UnityEngine.Debug.Log(text);
        }

        internal static LuaState Of(NLua.Lua lua)
        {
            lock (s_states)
            {
                LuaState s;
                return s_states.TryGetValue(lua, out s) ? s : null;
            }
        }

        // ---- values crossing over ----

        internal LuaFunction Wrap(NLua.LuaFunction f)
        {
            if (f == null)
                return null;
            object[] r = m_wrap.Call(f);
            return r != null && r.Length > 0 ? r[0] as LuaFunction : null;
        }

        /// <summary>
        /// A Lua value for C#: functions and tables wrapped, and numbers as double, as ulua
        /// (LuaJIT, no integer subtype) hands them over.
        /// </summary>
        internal object ToCS(object v)
        {
            if (v is long)
                return (double)(long)v;
            NLua.LuaFunction f = v as NLua.LuaFunction;
            if (f != null)
                return Wrap(f);
            NLua.LuaTable t = v as NLua.LuaTable;
            if (t != null)
                return new LuaTable(t);
            return v;
        }

        internal object[] ToCS(object[] values)
        {
            if (values == null)
                return null;
            object[] r = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                r[i] = ToCS(values[i]);
            return r;
        }

        internal static object ToLua(object v)
        {
            LuaFunction f = v as LuaFunction;
            if (f != null)
                return f.m_function;
            LuaTable t = v as LuaTable;
            if (t != null)
                return t.m_table;
            return v;
        }

        internal static object[] ToLua(object[] values)
        {
            if (values == null)
                return new object[0];
            object[] r = new object[values.Length];
            for (int i = 0; i < values.Length; i++)
                r[i] = ToLua(values[i]);
            return r;
        }
    }

    public class LuaFunction : IDisposable
    {
        internal readonly NLua.LuaFunction m_function;
        private readonly LuaState m_state;

        internal LuaFunction(LuaState state, NLua.LuaFunction function)
        {
            m_state = state;
            m_function = function;
        }

        /// <summary>Called from the Lua-side hook (once per Lua function).</summary>
        private static LuaFunction FromNative(NLua.LuaFunction function)
        {
            NLua.Lua lua;
            FieldInfo luaField = typeof(NLua.LuaBase).GetField("_lua", BindingFlags.Instance | BindingFlags.NonPublic);
            lua = luaField == null ? null : luaField.GetValue(function) as NLua.Lua;
            return new LuaFunction(lua == null ? null : LuaState.Of(lua), function);
        }

        /// <summary>Calls the function; Lua errors come as LuaScriptException.</summary>
        public object[] Call(params object[] args)
        {
            try
            {
                object[] r = m_function.Call(LuaState.ToLua(args));
                return m_state == null ? r : m_state.ToCS(r);
            }
            catch (NLua.Exceptions.LuaException e)
            {
                throw new LuaScriptException(e, m_function.ToString());
            }
        }

        public object[] Call()
        {
            return Call(new object[0]);
        }

        public void Release()
        {
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return "function";
        }
    }

    /// <summary>A Lua table seen from C#: only handed on (the game reads no fields from C#).</summary>
    public class LuaTable
    {
        internal readonly NLua.LuaTable m_table;

        internal LuaTable(NLua.LuaTable table)
        {
            m_table = table;
        }

        public override bool Equals(object o)
        {
            LuaTable other = o as LuaTable;
            return other != null && m_table.Equals(other.m_table);
        }

        public override int GetHashCode()
        {
            return m_table.GetHashCode();
        }

        public override string ToString()
        {
            return "table";
        }
    }
}

// Stands in for ulua's LuaScriptMgr (global namespace, as in ulua): the game's one Lua state.
// Start runs the start script ("Main": the file Main.lua.txt
// or Main.lua.bytes at the top of Resources, read through LuaStatic.Load), caches the Lua globals
// Update, and calls the Lua global Main() when the script defines one.
// Update calls Lua Update(deltaTime, unscaledDeltaTime) like ulua. ApplicationPause and
// ReloadGlobalLua are this game's additions to ulua: the first hands the pause flag to a Lua global
// OnApplicationPause(paused) when there is one, the second runs the start script again.
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class LuaScriptMgr
{
    private const string StartScript = "Main";

    public static LuaScriptMgr Instance { get; private set; }

    public LuaState lua;

    private readonly Dictionary<string, LuaFunction> m_funcCache = new Dictionary<string, LuaFunction>();
    private LuaFunction m_updateFunc;

    public LuaScriptMgr()
    {
        Instance = this;
        lua = new LuaState();
    }

    public void Start()
    {
        DoFile(StartScript);
        CacheFrameFunctions();
        if (GetLuaFunction("Main") != null)
            CallLuaFunction("Main");
    }

    public void ReloadGlobalLua()
    {
        m_funcCache.Clear();
        DoFile(StartScript);
        CacheFrameFunctions();
    }

    private void CacheFrameFunctions()
    {
        m_updateFunc = GetLuaFunction("Update");
    }

    public void Update()
    {
        if (m_updateFunc != null)
            m_updateFunc.Call(Time.deltaTime, Time.unscaledDeltaTime);
    }

    public void ApplicationPause(bool paused)
    {
        LuaFunction f = GetLuaFunction("OnApplicationPause");
        if (f != null)
            f.Call(paused);
    }

    public void Destroy()
    {
        m_funcCache.Clear();
        m_updateFunc = null;
        if (lua != null)
        {
            lua.Dispose();
            lua = null;
        }
        if (Instance == this)
            Instance = null;
    }

    public object[] DoFile(string fileName)
    {
        return lua.DoFile(fileName);
    }

    public object[] DoString(string str)
    {
        return lua.DoString(str);
    }

    /// <summary>The Lua function at that global path, or null.</summary>
    public LuaFunction GetLuaFunction(string name)
    {
        LuaFunction func;
        if (m_funcCache.TryGetValue(name, out func))
            return func;
        func = lua.GetFunction(name);
        if (func != null)
            m_funcCache[name] = func;
        return func;
    }

    /// <summary>Calls a Lua global function; null when there is none, like ulua.</summary>
    public object[] CallLuaFunction(string name, params object[] args)
    {
        LuaFunction func = GetLuaFunction(name);
        if (func == null)
            return null;
        return func.Call(args);
    }
}

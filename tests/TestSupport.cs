using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using GameCore;

/// <summary>What several test classes need: the core's message loop, reach into members the
/// program sets itself, and the data folder that ships with the runner.</summary>
internal static class TestSupport
{
    /// <summary>Runs the core's message loop until the condition holds or the time runs out.</summary>
    public static bool Pump(CCore core, Func<bool> until, int msec = 5000)
    {
        int end = Environment.TickCount + msec;
        while (Environment.TickCount < end)
        {
            core.ProcessMsg((uint)Environment.TickCount, false);
            if (until())
            {
                return true;
            }
            Thread.Sleep(5);
        }
        return until();
    }

    /// <summary>Sets a field, or else a property with a private setter.</summary>
    public static void Set(object target, string member, object value)
    {
        Type type = target.GetType();
        FieldInfo field = type.GetField(member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (field != null)
        {
            field.SetValue(target, value);
            return;
        }
        type.GetProperty(member).GetSetMethod(true).Invoke(target, new object[] { value });
    }

    public static object Get(object target, string member)
    {
        return target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>The runner's Resources folder, the data the game ships with.</summary>
    public static string ShippedDir([CallerFilePath] string source = "")
    {
        return Path.Combine(Path.GetDirectoryName(source), "..", "runner", "Resources");
    }
}

/*
 * Dispatches space-separated text commands to handler methods found by reflection. Awake calls
 * Init, which registers each public method declared on this class whose name starts with "On",
 * keyed by the rest of its name in lower case. ParseCommand lowercases the first word, looks it up
 * and passes the remaining words as a parameter array, or null when there are none. Handlers
 * forward to story, Lua, tutorial, logging and session code and return whether they accepted the
 * command.
 */
using UnityEngine;
using System.Text;
using System.Reflection;
using System;
using System.Linq;
using System.Collections.Generic;

namespace BRAVANIA
{
    public class CommandManager : MonoBehaviour
    {
        public static CommandManager Instance = null;

        /// <summary>
        /// Every registered method must match this signature, or CreateDelegate throws during Init.
        /// </summary>
        private delegate bool CommandCallback(string[] parameters);

        private Dictionary<string, CommandCallback> commandCallbackDict = new Dictionary<string, CommandCallback>();

        void Awake()
        {
            Instance = this;

            Init();
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public bool Init()
        {
            Type type = this.GetType();
            // GetMethods without binding flags returns only public methods, so the private Awake
            // and OnDestroy are never registered even though they start with "On".
            MethodInfo[] methods = type.GetMethods();
            foreach (MethodInfo member in methods)
            {
                if (member.DeclaringType != type || !member.Name.StartsWith("On"))
                {
                    continue;
                }
                // For example, OnReturnToLogin becomes the key "returntologin". Dictionary.Add
                // throws on a duplicate key, so a second Init on the same instance fails.
                this.commandCallbackDict.Add(member.Name.Substring(2).ToLower(), (CommandCallback)Delegate.CreateDelegate(typeof(CommandCallback), this, member));
            }

            return true;
        }

        public bool ParseCommand(string command)
        {
            // Each single space splits a token, so consecutive spaces produce empty parameters.
            // For example, "lua call Foo a b" looks up "lua" and passes ["call", "Foo", "a", "b"].
            string[] items = command.Split(new char[] { ' ' });
            if (items.Length == 0)
            {
                return false;
            }
            command = items[0].ToLower();
            CommandCallback callback;
            if (!this.commandCallbackDict.TryGetValue(command, out callback))
            {
                return false;
            }
            string[] parameters = null;
            if (items.Length > 1)
            {
                parameters = new string[items.Length - 1];
                Array.Copy(items, 1, parameters, 0, parameters.Length);
            }
            // A command with no parameters arrives as null rather than as an empty array, so each
            // handler checks for null itself.
            return callback(parameters);
        }

        public bool OnStory(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            switch (parameters[0].ToLower())
            {
                case "reload":
                    StoryPlayer.Instance.Stop();
                    return StoryPlayer.Instance.ReloadStoryFile();
                case "stop":
                    StoryPlayer.Instance.Stop();
                    return true;
                default:
                    // Any first word other than reload or stop is taken as the name of a story to
                    // play.
                    return StoryPlayer.Instance.Play(parameters[0], true);
            }
        }

        public bool OnLua(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            switch (parameters[0].ToLower())
            {
                case "reload":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        Client.Instance.ReloadLua(parameters[1]);
                    }
                    return true;
                case "call":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        LuaInterface.LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction(parameters[1]);
                        // Drops the subcommand and the function name, so "call Foo a b" calls Foo
                        // with ["a", "b"].
                        List<string> args = parameters.ToList();
                        args.RemoveAt(0);
                        args.RemoveAt(0);
                        func.Call(args.ToArray());
                    }
                    return true;
                case "dostring":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        StringBuilder luaString = new StringBuilder();
                        // The tokens are joined again with the spaces the split took out.
                        for (int i = 1; i < parameters.Length; i++)
                        {
                            luaString.Append(parameters[i]).Append(' ');
                        }
                        // The script text ends with a trailing space left by the last append.
                        LuaScriptMgr.Instance.DoString(luaString.ToString());
                        return true;
                    }
            }
            return false;
        }

        public bool OnUI(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            // The first parameter names the menu; any further parameters are ignored.
            LuaScriptMgr.Instance.GetLuaFunction("SetCurrentMenu").Call(parameters[0], true);
            return true;
        }

        public bool OnRankList(string[] parameters)
        {
            // Opens the rank list menu whatever follows, but reports success only when no
            // parameters were given.
            LuaScriptMgr.Instance.GetLuaFunction("SetCurrentMenu").Call("RankList", true);
            if (parameters == null)
            {
                return true;
            }
            return false;
        }

        public bool OnTutorial(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            switch (parameters[0].ToLower())
            {
                case "reload":
                    {
                        // Both names are passed only when at least two values follow "reload";
                        // with fewer, both are empty.
                        TutorialManager.Instance.Reload(parameters.Length >= 3 ? parameters[1] : string.Empty, parameters.Length >= 3 ? parameters[2] : string.Empty);
                    }
                    return true;
                case "enable":
                    {
                        TutorialManager.Instance.Enable(true, true);
                    }
                    return true;
                case "disable":
                    {
                        TutorialManager.Instance.Enable(false, true);
                    }
                    return true;
                case "delay":
                    {
                        if (parameters.Length < 2)
                        {
                            return false;
                        }
                        // int.Parse throws on a non-numeric value instead of returning false.
                        TutorialManager.Instance.clickDelayFrame = int.Parse(parameters[1]);
                    }
                    return true;
            }
            return false;
        }

        public bool OnGuide(string[] parameters)
        {
            // Here the guide name comes first and the action second; "enable" passes false and
            // "disable" passes true.
            if (parameters == null || parameters.Length <= 1)
            {
                return false;
            }
            switch (parameters[1].ToLower())
            {
                case "enable":
                    {
                        TutorialManager.Instance.SetGuideStatus(parameters[0], false);
                    }
                    return true;
                case "disable":
                    {
                        TutorialManager.Instance.SetGuideStatus(parameters[0], true);
                    }
                    return true;
            }
            return false;
        }

        public bool OnLog(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            switch (parameters[0].ToLower())
            {
                case "hide":
                    {
                        Client.Instance.SendMessage("ClearException");
                    }
                    return true;
                case "on":
                    {
                        // Without a level, "on" uses 14; a level that is not a number makes
                        // uint.Parse throw.
                        Logger.ModifyLogLevel(parameters.Length >= 2 ? uint.Parse(parameters[1]) : 14u);
                    }
                    return true;
                case "off":
                    {
                        Logger.ModifyLogLevel(0u);
                    }
                    return true;
            }
            return false;
        }

        public bool OnAccount(string[] parameters)
        {
            if (parameters == null)
            {
                return false;
            }
            LuaScriptMgr.Instance.GetLuaFunction("SetAccount").Call(parameters[0]);
            return true;
        }

        public bool OnReturnToLogin(string[] parameters)
        {
            // Restores normal time scale and re-enables the core before closing the session;
            // PaymentPlugin's CallBack_LogoutSucceeded repeats the same steps.
            UnityEngine.Time.timeScale = 1.0f;
            Client.Instance.DisableCore = false;
            GameCore.CSingletonCore.Instance().Core.CloseSession();
            return true;
        }

        public bool OnDelayTime(string[] parameters)
        {
            // Accepts any parameters and does nothing except report success.
            return true;
        }
    }
}

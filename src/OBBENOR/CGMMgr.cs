/*
 * Keeps CGMFunc commands keyed by trimmed, lower-cased name, runs one from a text line, and finds
 * commands by a wildcard pattern. Execute splits the line at its first space into name and
 * parameter text, turns that text into an argument array with StringUtility.ParseParam, and passes
 * both the raw text and the array to the command.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    // GM管理器类
    // 内存由各功能类管理
    public class CGMMgr
    {
        public CGMMgr()
        {
        }

        // 初始化
        public bool Init()
        {
            // Clearing first makes a repeated Init drop every command registered before.
            UnInit();

            return true;
        }

        // 析构
        public void UnInit()
        {
            m_oMapGMFunc.Clear();
        }

        // 注册GM工具
        public bool Register(CGMFunc pGMFunc)
        {
            if (pGMFunc == null)
            {
                return false;
            }

            // Names are trimmed and lower-cased before storing, so lookups ignore case and outer
            // spaces; a second command with the same normalised name is refused and the first
            // kept.
            string strFuncName = pGMFunc.GetGMFuncName().Trim().ToLower();
            if (_GetGMFunc(strFuncName) != null)
            {
                return false;
            }

            m_oMapGMFunc[strFuncName] = pGMFunc;

            return true;
        }

        // 执行相关的GM工具
        public bool Execute(object pUserData, string strMessage, out string strReturnMessage)
        {
            strReturnMessage = string.Empty;
            strMessage = strMessage.Trim();

            string strFuncName;
            string strParam;

            int nPos = strMessage.IndexOf(' ');
            if (nPos < 0)
            {
                // With no space the whole line is the name; e.g. "give 3 sword" yields name "give"
                // and parameter text " 3 sword", leading space included.
                nPos = strMessage.Length;
            }
            strFuncName = strMessage.Substring(0, nPos);
            strParam = strMessage.Substring(nPos);

            string[] vecParam;
            StringUtility.ParseParam(strParam, out vecParam);

            CGMFunc pGMFunc = _GetGMFunc(strFuncName);
            if (pGMFunc == null)
            {
                // An unknown name returns false with an empty reply.
                return false;
            }

            return pGMFunc.Execute(pUserData, strParam, vecParam, out strReturnMessage);
        }

        // 查找支持的GM命令，支持*
        // Cmd_*
        public List<CGMFunc> Find(string strFind)
        {
            List<CGMFunc> oVecReturnValue = new List<CGMFunc>();

            // A name matches when it starts with the first piece and contains every later piece;
            // "cmd_*" splits into "cmd_" and "", so "cmd_add" matches but "xcmd_add" does not.
            string[] aString = strFind.ToLower().Split('*');

            foreach (KeyValuePair<string, CGMFunc> it in m_oMapGMFunc)
            {
                string strGMFuncName = it.Key;
                int nStartSearchPos = 0;

                int i = 0;
                for (i = 0; i < aString.Length && nStartSearchPos < strGMFuncName.Length; i++)
                {
                    string strWord = aString[i];

                    int nPos = strGMFuncName.IndexOf(strWord, nStartSearchPos);
                    if (nPos < 0)
                    {
                        break;
                    }
                    else if (i == 0 && nPos != 0)
                    {
                        break;
                    }
                }

                // Leaving the loop early keeps i below the piece count, which means no match.
                if (i < aString.Length)
                {
                    continue;
                }

                oVecReturnValue.Add(it.Value);
            }

            return oVecReturnValue;
        }

        // 取得可用的GM工具
        CGMFunc _GetGMFunc(string strFuncName)
        {
            string strMark = strFuncName.Trim().ToLower();
            CGMFunc pGMFunc = null;
            if (!m_oMapGMFunc.TryGetValue(strMark, out pGMFunc))
            {
                return null;
            }

            return pGMFunc;
        }

        // 取得可用的GM工具
        public CGMFunc GetGMFunc(string strFuncName)
        {
            return _GetGMFunc(strFuncName);
        }

        Dictionary<string, CGMFunc> m_oMapGMFunc = new Dictionary<string, CGMFunc>();
    }
}

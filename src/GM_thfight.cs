/*
 * Console command "thfight": takes two integers and calls the TaoHua processor's StartTaoHua with
 * them and a fixed list of four numbers, logging a line if the start fails.
 */
using UnityEngine;
using System;
using GameCore;
using OBBENOR;
using System.Collections.Generic;

public class GM_thfight : CGMFunc
{
    /// <summary>
    /// Passed to StartTaoHua as its first argument.
    /// </summary>
    private int m_nlevel; // Int32 m_nlevel [SAME AS BELOW]
    /// <summary>
    /// Passed to StartTaoHua as its third argument, after the fixed list.
    /// </summary>
    private int m_nindex; // Int32 m_nindex [SAME AS BELOW]

    public GM_thfight()
        : base()
    {
        m_nlevel = 0;
        m_nindex = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "thfight";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nlevel);
        // Read second, after m_nlevel, matching the declaration order in _DefineParam.
        PARSE_PARAM(out m_nindex);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nlevel"); // Int32 m_nlevel
        DEFINE_PARAM("Int32", "m_nindex"); // Int32 m_nindex
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // pUserData must be a CCore, or the next line throws.
        CCore pCore = pUserData as CCore;
        TaoHuaProcessor pr = pCore.GetTaoHua();
        // Built anew on each run and always holds 7, 8, 9 and 10 in that order; none of these
        // values comes from the command.
        List<uint> lel = new List<uint>();
        lel.Add(7);
        lel.Add(8);
        lel.Add(9);
        lel.Add(10);
        // Arguments go in as level, the fixed list, then index; a false result is only logged as
        // "enter fail".
        if (!pr.StartTaoHua(m_nlevel, lel, m_nindex))
        {
            CLogProcessor.Instance().LOG_INF("enter fail");
        }
        // Returns true even when StartTaoHua fails, so only the log shows it.
        return true;
    }

}

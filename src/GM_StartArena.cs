/*
 * GM command "StartArena" that reads the raw string array instead of its parsed fields. The first
 * string is the enemy rank and each further string is a hero ID. The command's result is whatever
 * the arena processor's StartArena returns.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartArena : CGMFunc
{
    private uint m_dwRank;
    private string m_strHeroList;

    public GM_StartArena():base()
    {
        m_dwRank = 0;
        m_strHeroList = string.Empty;
    }

    override public string GetGMFuncName()
    {
        return "StartArena";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwRank);
        PARSE_PARAM(out m_strHeroList);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwRank");
        DEFINE_PARAM("string", "m_strHeroList");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        // Convert.ToInt32 and uint.Parse throw on a non-numeric token, so bad input raises an
        // exception rather than returning false.
        uint enemyrank = (uint)Convert.ToInt32(oVecStringParam[0]);

        List<uint> heroids = new List<uint>();

        // For example, "5 101 102" gives rank 5 and heroes [101, 102]; a lone "5" gives an empty
        // hero list.
        for (int i = 1; i < oVecStringParam.Length; ++i)
        {
            heroids.Add(uint.Parse(oVecStringParam[i]));
        }

        return core.GetArena().StartArena(enemyrank, heroids);
    }
}

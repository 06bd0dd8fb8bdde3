using UnityEngine;
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildMinMemberLevel": parses an unsigned level, but the execute step
/// shown does not use it.
/// </summary>
public class GM_ChangeGuildMinMemberLevel : CGMFunc
{
    private uint m_dwNewLevel; // UInt32 m_dwNewLevel [SAME AS BELOW]

    public GM_ChangeGuildMinMemberLevel()
        : base()
    {
        m_dwNewLevel = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildMinMemberLevel";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwNewLevel);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwNewLevel"); // UInt32 m_dwNewLevel
    }
        
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // The core is fetched but nothing is called, so this command always returns true without
        // side effects.
        CCore pCore = pUserData as CCore;
        
        return true;
    }

}

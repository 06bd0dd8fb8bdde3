using UnityEngine;
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildIcon": parses an unsigned icon id, but the execute step shown does
/// not use it.
/// </summary>
public class GM_ChangeGuildIcon : CGMFunc
{
    private uint m_dwIconID; // UInt32 m_dwIconID [SAME AS BELOW]

    public GM_ChangeGuildIcon()
        : base()
    {
        m_dwIconID = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildIcon";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwIconID);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwIconID"); // UInt32 m_dwIconID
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

using UnityEngine;
using System;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildAccessType": parses a new type value, but the execute step shown
/// does not use it.
/// </summary>
public class GM_ChangeGuildAccessType : CGMFunc
{
    private int m_nNewType; // Int32 m_nNewType [SAME AS BELOW]

    public GM_ChangeGuildAccessType()
        : base()
    {
        m_nNewType = 0;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildAccessType";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nNewType);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nNewType"); // Int32 m_nNewType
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

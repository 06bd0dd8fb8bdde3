using UnityEngine;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "ChangeGuildAd": parses a text argument, but the execute step shown does not use
/// it.
/// </summary>
public class GM_ChangeGuildAd : CGMFunc
{
    private string m_strAd; // string m_strAd [SAME AS BELOW]

    public GM_ChangeGuildAd()
        : base()
    {
        m_strAd = string.Empty;
    }
        
    public override string GetGMFuncName()
    {
        return "ChangeGuildAd";
    }
        
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strAd);

        return true;
    }
        
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strAd"); // string m_strAd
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

using GameCore;

/// <summary>
/// Console command "LoadTextBuff &lt;bool&gt;". With 1 it builds the buff script binary again from
/// the text tables (BuffEffect, YokeBuffEffect), writes it under the Resources folder and loads it;
/// with 0 it loads the binary as it is.
/// </summary>
public class GM_LoadTextBuff : OBBENOR.CGMFunc
{
    private bool m_bValue;
    public GM_LoadTextBuff()
    {
        m_bValue = false;
    }
    public override string GetGMFuncName()
    {
        return "LoadTextBuff";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_bValue);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("bool", "m_bValue");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, 
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        if (m_bValue)
        {
            // The binary goes to the Resources folder the tables are read from, and the assets
            // read before are dropped so the load below reads it anew.
            pCore.BuffManager.Build((strFile, aBytes) => System.IO.File.WriteAllBytes(System.IO.Path.Combine(UnityEngine.Application.dataPath, "Resources", strFile), aBytes), null);
            UnityEngine.Resources.UnloadUnusedAssets();
        }
        bool ret = pCore.BuffManager.Reload();
        strReturnMessage = string.Format("LoadTextBuff {0}", ret ? "OK" : "Fail");
        return true;
    }
}

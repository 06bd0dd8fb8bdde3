/*
 * Console command "GmList [text]": it asks the core to find GM info, filtered by the first raw
 * token when one is given.
 */
using GameCore;

public class GM_GmList : OBBENOR.CGMFunc
{
    private string m_strFind;
    public GM_GmList()
    {
        m_strFind = string.Empty;
    }
    public override string GetGMFuncName()
    {
        return "GmList";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_strFind);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strFind");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        if (oVecStringParam.Length < 1)
        {
            pCore.FindGMInfo(string.Empty);
        }
        else
        {
            // The token is wrapped in asterisks, so "Move" becomes the pattern "*Move*"; with no
            // token, an empty pattern is passed instead.
            pCore.FindGMInfo("*" + oVecStringParam[0] + "*");
        }
        return true;
    }
}

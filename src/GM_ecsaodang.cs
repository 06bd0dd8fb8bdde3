/*
 * Console command "ecsaodang <type> <level> <times>": passes the three parsed integers, in that
 * order, to SaoDang on the core's EnChouProcessor. It returns false only when GetEnChou yields
 * null and otherwise returns true without checking SaoDang. GM_ChangeEnChou uses the same
 * processor lookup.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_ecsaodang : CGMFunc
{
    int m_nECType;
    int m_nLevel;
    int m_nTimes;
    public GM_ecsaodang()
    {
        m_nECType = 0;
        m_nLevel = 0;
        m_nTimes = 0;
    }

    public override string GetGMFuncName()
    {
        return "ecsaodang";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nECType);
        PARSE_PARAM(out m_nLevel);
        PARSE_PARAM(out m_nTimes);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nECType");
        DEFINE_PARAM("Int32", "m_nLevel");
        DEFINE_PARAM("Int32", "m_nTimes");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pkCore = (CCore)pUserData;
        EnChouProcessor pEnChou = pkCore.GetEnChou();
        if (pEnChou == null)
        {
            return false;
        }
        // No range checks happen here, so zero or negative values reach SaoDang unchanged.
        pEnChou.SaoDang(m_nECType, m_nLevel, m_nTimes);
        return true;
    }
}

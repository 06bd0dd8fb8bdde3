/*
 * Console command "changespecial <unit id> <status> <value>": finds the unit in the current scene
 * and calls ChangeSpecialStatus on its AI manager. It passes the status cast to EUnitStatus, a
 * flag, and 0. It fails only when the scene is null or no unit has that id.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_changespecial : CGMFunc
{
    UInt32 m_dwUnitID;
    UInt32 m_dwStatus;
    UInt32 m_dwVal;

    public GM_changespecial()
    {
        m_dwUnitID = 0;
        m_dwStatus = 0;
        m_dwVal = 0;
    }

    public override string GetGMFuncName()
    {
        return "changespecial";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_dwStatus);
        PARSE_PARAM(out m_dwVal);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("UInt32", "m_dwStatus");
        DEFINE_PARAM("UInt32", "m_dwVal");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;


        if (pkCore.Scene == null)
        {
            return false;
        }

        CUnit pkUnit = pkCore.Scene.GetUnit(m_dwUnitID);
        if (pkUnit == null)
        {
            return false;
        }

        // The flag is true for any nonzero value, so a value of 2 passes true just as 1 does, and
        // only 0 passes false. The status number is cast to EUnitStatus unchanged.
        pkUnit.UnitAiMgr.ChangeSpecialStatus((EUnitStatus)m_dwStatus, (m_dwVal != 0), 0);

        return true;
    }
}

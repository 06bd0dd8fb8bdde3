/*
 * GM command "StopMove" that stops a scene unit's movement through CCore.StopUnitMove and returns
 * that call's result. Like StartMove, it reads the unit ID from the first raw string with
 * TryParse. A missing argument, missing scene, non-numeric ID or unknown unit each return false.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

public class GM_StopMove : CGMFunc
{
    private uint m_dwUnitID;

    public GM_StopMove():base()
    {
        m_dwUnitID = 0;
    }

    override public string GetGMFuncName()
    {
        return "StopMove";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        if (core.Scene == null)
        {
            return false;
        }

        uint unitID = 0;
        if (!uint.TryParse(oVecStringParam[0], out unitID))
        {
            return false;
        }

        CUnit unit = core.Scene.GetUnit(unitID);
        if (unit == null)
        {
            return false;
        }

        return core.StopUnitMove(unit, true);
    }
}

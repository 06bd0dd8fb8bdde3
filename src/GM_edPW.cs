/*
 * Console command "edPW <unit id>": finds the unit with the parsed id in the current scene and
 * calls ReturnNpcAi on its AI manager. It fails only when the scene is null or no unit has that
 * id.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_edPW : CGMFunc
{
    UInt32 m_dwUnitID;

    public GM_edPW()
    {
        m_dwUnitID = 0;
    }


    public override string GetGMFuncName()
    {
        return "edPW";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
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

        // The outcome of ReturnNpcAi is not checked; the command returns true once the unit
        // exists.
        pkUnit.UnitAiMgr.ReturnNpcAi();


        return true;
    }
}

/*
 * Console command "FireEvent <unit id> <event name>": looks up the unit in the current scene,
 * fires the named event on its AI manager, and returns that call's result. It fails with fewer
 * than two arguments, a null scene, or an unknown unit id. GM_AllNpcFollow sends it "OnActivate".
 */
using System;
using GameCore;
using OBBENOR;

public class GM_FireEvent : CGMFunc
{
    UInt32 m_dwUnitID;
    string m_strEventName;

    public GM_FireEvent()
    {
        m_dwUnitID = 0;
        m_strEventName = string.Empty;
    }

    public override string GetGMFuncName()
    {
        return "FireEvent";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_strEventName);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("string", "m_strEventName");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        if (oVecStringParam.Length < 2)
        {
            return false;
        }

        // UInt32.Parse throws on a non-numeric id rather than returning false.
        UInt32 targetId = UInt32.Parse(oVecStringParam[0]);

        if (pkCore.Scene == null)
        {
            return false;
        }

        CUnit pkTargetNpc = pkCore.Scene.GetUnit(targetId);

        if (pkTargetNpc == null)
        {
            return false;
        }

        return pkTargetNpc.UnitAiMgr.FireEvent(oVecStringParam[1]);

    }
}

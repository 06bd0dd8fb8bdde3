/*
 * Console command "AttachAi <unit id> <ai name>": looks up the unit in the current scene, creates
 * the named AI on its AI manager and then starts it. It returns false when fewer than two
 * arguments are given, the scene is null, no unit has that id, or CreateAi or StartAi reports
 * false. GM_AllNpcFollow calls this command by text.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_AttachAi : CGMFunc
{
    UInt32 m_dwUnitID;
    string m_strAiName;

    public GM_AttachAi()
    {
        m_dwUnitID = 0;
        m_strAiName = string.Empty;
    }

    public override string GetGMFuncName()
    {
        return "AttachAi";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_strAiName);


        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("string", "m_strAiName");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        if (oVecStringParam.Length < 2)
        {
            return false;
        }

        // The id is read from the raw arguments rather than from m_dwUnitID, and UInt32.Parse
        // throws on text such as "abc" or "-1".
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

        if (!pkTargetNpc.UnitAiMgr.CreateAi(oVecStringParam[1]))
        {
            return false;
        }

        if (!pkTargetNpc.UnitAiMgr.StartAi())
        {
            return false;
        }

        return true;
    }
}

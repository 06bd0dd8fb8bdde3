/*
 * Console command "AllNpcFollow": takes no parameters. For each scene unit whose id lies from 2
 * through 9, it runs the AttachAi and FireEvent console commands as text through the core's GM
 * processor, so each unit gets the followhero AI and then the OnActivate event.
 */
using GameCore;
using OBBENOR;

public class GM_AllNpcFollow : CGMFunc
{
    public GM_AllNpcFollow()
    {
    }

    public override string GetGMFuncName()
    {
        return "AllNpcFollow";
    }

    protected override bool _ParseParam()
    {
        return true;
    }

    protected override void _DefineParam()
    {
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        // Any argument makes the command fail before any unit is touched.
        if (oVecStringParam.Length != 0)
        {
            return false;
        }

        for (uint i = 2; i < 10; i++)
        {
            CUnit unit = pkCore.Scene.GetUnit(i);
            if (unit == null)
            {
                continue;
            }

            string strResult;
            pkCore.GmProcessor.Execute(pkCore, "AttachAi " + unit.UnitID.ToString() + " followhero", out strResult);
            // Results of both commands are discarded, so a unit that rejects either one does not
            // stop the loop, and the command still returns true.
            pkCore.GmProcessor.Execute(pkCore, "FireEvent " + unit.UnitID.ToString() + " OnActivate", out strResult);
        }

        return true;
    }
}

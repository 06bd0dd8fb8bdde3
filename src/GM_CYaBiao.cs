/*
 * Console command "CYaBiao <slot>": fetches the core's YaBiaoProcessor and calls CheckBiaoChe with
 * the parsed byte slot.
 */
using GameCore;
using OBBENOR;

public class GM_CYaBiao : CGMFunc
{
    byte m_btslot;
    public GM_CYaBiao()
    {
        m_btslot = 0;
    }
    public override string GetGMFuncName()
    {
        return "CYaBiao";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_btslot);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("byte", "m_btslot");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pkCore = (CCore)pUserData;
        YaBiaoProcessor pYaBiao = pkCore.GetYaBiao();

        // Exactly one argument is required. The processor is fetched before this check, so the
        // lookup happens even when the call is rejected.
        if (oVecStringParam.Length != 1)
        {
            return false;
        }
        pYaBiao.CheckBiaoChe(m_btslot);
        return true;
    }
}

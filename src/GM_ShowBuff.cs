/*
 * GM command "ShowBuff" with no parameters that lists each buff on the current account's hero as
 * "ID:level:type, " entries after a "Buff: " prefix. Unlike ShowAttr, the text is both returned in
 * strReturnMessage and logged.
 */
using System;
using System.Text;
using OBBENOR;
using GameCore;
using core;
using core.unit;
using core.buff;

public class GM_ShowBuff : CGMFunc
{
    public GM_ShowBuff() : base()
    {
    }

    override public string GetGMFuncName()
    {
        return "ShowBuff";
    }

    override protected bool _ParseParam()
    {
        return true;
    }

    override protected void _DefineParam()
    {
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        BuffList buffList = core.Account.CurHero.GetComponent(EUnitComponentType.BuffList) as BuffList;
        StringBuilder info = new StringBuilder();
        info.Append("Buff: ");
        foreach (IBuffWrapper buff in buffList)
        {
            // Every entry, including the last, ends with ", ". Two buffs therefore give "Buff:
            // a:1:T, b:2:T, ", and no buffs give just "Buff: ".
            info.AppendFormat("{0}:{1}:{2}, ", buff.Buff.ID, buff.Level, buff.Buff.Type);
        }

        strReturnMessage = info.ToString();
        CLogProcessor.Instance().LOG_INF(strReturnMessage);

        return true;
    }
}

/*
 * Console command "KillMe" with no parameters: it sets the current hero's HP attribute straight to
 * zero, and returns false only when there is no current hero.
 */
using System;
using GameCore;
using core.unit;

public class GM_KillMe : OBBENOR.CGMFunc
{
    public GM_KillMe()
    {
    }
    public override string GetGMFuncName()
    {
        return "KillMe";
    }
    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        CUnit hero = pCore.Account.CurHero;
        if (hero == null)
        {
            return false;
        }
        // The attribute component is fetched by its component type and then indexed by attribute
        // ID.
        IAttributes attrs = hero.GetComponent(EUnitComponentType.Attribute) as IAttributes; 
        attrs[EAttribute.ATTR_HP] = 0;
        return true;
    }
}

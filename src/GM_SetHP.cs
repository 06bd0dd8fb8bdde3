/*
 * GM command "SetHP" that sets a scene unit's current HP to a percentage of its max HP, taking the
 * unit ID and the percentage as two UInt32 parameters. It returns false when there is no scene or
 * no unit with that ID.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

public class GM_SetHP : CGMFunc
{
    private uint m_dwUnitID;
    private uint m_dwRate;

    public GM_SetHP() : base()
    {
        m_dwUnitID = 0;
        m_dwRate = 0;
    }

    override public string GetGMFuncName()
    {
        return "SetHP";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_dwRate);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("UInt32", "m_dwRate");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        
        CCore core = pUserData as CCore;
        if (core.Scene == null)
        {
            return false;
        }

        CUnit unit = core.Scene.GetUnit(m_dwUnitID);
        if (unit == null)
        {
            return false;
        }

        IAttributes att = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
        // Integer arithmetic truncates: max HP 2000 at rate 50 gives 1000, and max HP 999 at rate
        // 33 gives 329. A rate above 100 sets HP above max HP.
        att[EAttribute.ATTR_HP] = att[EAttribute.ATTR_MAX_HP] * (int)m_dwRate / 100;

        return true;
    }
}

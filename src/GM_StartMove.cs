/*
 * GM command "StartMove" that moves a scene unit toward an X/Z position with an optional state
 * value, through CCore.StartUnitMove. It parses the raw strings itself with TryParse, so each bad
 * value returns false instead of throwing. The checks run in this order: argument count, scene,
 * unit ID, unit lookup, coordinates, then state.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;
using System.Globalization;

public class GM_StartMove : CGMFunc
{
    private uint m_dwUnitID;
    private float m_fX;
    private float m_fZ;
    private int m_nState;

    public GM_StartMove():base()
    {
        m_dwUnitID = 0;
        m_fX = 0;
        m_fZ = 0;
        m_nState = 0;
    }

    override public string GetGMFuncName()
    {
        return "StartMove";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        PARSE_PARAM(out m_fX);
        PARSE_PARAM(out m_fZ);
        PARSE_PARAM(out m_nState);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
        DEFINE_PARAM("float", "m_fX");
        DEFINE_PARAM("float", "m_fZ");
        DEFINE_PARAM("Int32", "m_nState");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        // Unit ID, X and Z are required. The state is optional and stays 0 when absent.
        if (oVecStringParam.Length < 3)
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

        float x = 0, z = 0;
        int state = 0;
        // Coordinates are parsed with the invariant culture, so the decimal separator is always
        // "." whatever the machine's locale. With AllowThousands, "1,250.5" parses as 1250.5.
        if (!float.TryParse(oVecStringParam[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x))
        {
            return false;
        }

        if (!float.TryParse(oVecStringParam[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out z))
        {
            return false;
        }

        if (oVecStringParam.Length > 3)
        {
            if (!int.TryParse(oVecStringParam[3], out state))
            {
                return false;
            }
        }

        // For example, "1001 12.5 -3 2" moves unit 1001 toward x 12.5, z -3 with state 2. The
        // command returns StartUnitMove's result.
        return core.StartUnitMove(unit, x, z, state);
    }
}

/*
 * Console command "CloseDoor <x> <y> <width> <height> <angle>": parses five doubles from the raw
 * arguments, hands them to the scene's CloseDoor, and logs the UInt32 it returns. _ParseParam
 * fills fields for the same five values in the same order, but _Execute works only from
 * oVecStringParam.
 */
using System;
using GameCore;
using OBBENOR;
using System.Globalization;

public class GM_CloseDoor : CGMFunc
{

    double m_dX;
    double m_dY;
    double m_dWidth;
    double m_dHeight;
    double m_dAngle;

    public GM_CloseDoor()
    {
        m_dX = 0;
        m_dY = 0;
        m_dWidth = 0;
        m_dHeight = 0;
        m_dAngle = 0;
    }

    public override string GetGMFuncName()
    {
        return "CloseDoor";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dX);
        PARSE_PARAM(out m_dY);
        PARSE_PARAM(out m_dWidth);
        PARSE_PARAM(out m_dHeight);
        PARSE_PARAM(out m_dAngle);


        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("double", "m_dX");
        DEFINE_PARAM("double", "m_dY");
        DEFINE_PARAM("double", "m_dWidth");
        DEFINE_PARAM("double", "m_dHeight");
        DEFINE_PARAM("double", "m_dAngle");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        // Fewer than five arguments fail at once, and any arguments after the fifth are ignored.
        if( oVecStringParam.Length < 5 )
        {
            return false;
        }

        double x = 0;
        // The invariant culture keeps "." as the decimal point on every machine. AllowThousands
        // accepts "," group separators, so "1,250.5" reads as 1250.5, and Float also allows
        // exponents such as "1e3".
        if (!double.TryParse(oVecStringParam[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out x))
        {
            return false;
        }

        double y = 0;
        if (!double.TryParse(oVecStringParam[1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out y))
        {
            return false;
        }

        double width = 0;
        if (!double.TryParse(oVecStringParam[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out width))
        {
            return false;
        }

        double height = 0;
        if (!double.TryParse(oVecStringParam[3], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out height))
        {
            return false;
        }

        double angle = 0;
        if (!double.TryParse(oVecStringParam[4], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out angle))
        {
            return false;
        }

        UInt32 bid=pkCore.Scene.CloseDoor(x,y,width,height,angle);

        // The returned id goes only to the info log; strReturnMessage stays empty.
        CLogProcessor.Instance().LOG_INF("bid = {0}",bid);

        return true;
    }
}

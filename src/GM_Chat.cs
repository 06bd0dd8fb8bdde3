/*
 * Console command "Chat <channel> <text> <target id>": sends the parsed text on the given channel
 * through the chat processor, passing null and 0 for SendMessage's other two arguments. It returns
 * true without checking the send.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_Chat : CGMFunc
{
    int m_nChannel;
    string m_strText;
    UInt64 m_qwTargetID;

    public GM_Chat()
    {
        m_nChannel = 0;
        m_strText = string.Empty;
        m_qwTargetID = 0;
    }


    public override string GetGMFuncName()
    {
        return "Chat";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nChannel);
        PARSE_PARAM(out m_strText);
        // Values are read in channel, text, target order, which matches the order declared in
        // _DefineParam.
        PARSE_PARAM(out m_qwTargetID);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nChannel");
        DEFINE_PARAM("string", "m_strText");
        DEFINE_PARAM("UInt64", "m_qwTargetID");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pkCore = (CCore)pUserData;
        pkCore.ChatProcessor.SendMessage(m_nChannel, m_strText, null, m_qwTargetID, 0);
        return true;
    }
}

/*
 * Console command "GetChatList <channel>": it asks the core's chat processor for the messages of
 * one channel and returns them as the reply text. The channel number is the only state;
 * _ParseParam fills it before _Execute reads it.
 */
using System;
using System.Collections.Generic;

using GameCore;
using core.chat;

public class GM_GetChatList : OBBENOR.CGMFunc
{
    private int m_nChannel;
    public GM_GetChatList()
    {
        m_nChannel = 0;
    }
    public override string GetGMFuncName()
    {
        return "GetChatList";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nChannel);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nChannel");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        List<core.chat.ChatMessage> msgList = pCore.ChatProcessor.GetMessages(m_nChannel);
        // An empty message list leaves the reply as the empty string set above, and the command
        // still returns true.
        for (int i = 0; i < msgList.Count; i++)
        {
            // One line a message: the sender's account ID and name, then the text.
            strReturnMessage += msgList[i].SourceID + " " + msgList[i].SourceName + ": " + msgList[i].Text + "\n";
        }

        return true;
    }
}

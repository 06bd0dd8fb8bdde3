using System;
using GameCore;
using OBBENOR;

/// <summary>
/// Console command "BlockChannel &lt;channel&gt; &lt;block&gt;": declares and parses a channel
/// number and a flag.
/// </summary>
public class GM_BlockChannel : CGMFunc
{
    int m_nChannel;
    bool m_bBlock;

    public GM_BlockChannel()
    {
        m_nChannel = 0;
        m_bBlock = false;
    }

    public override string GetGMFuncName()
    {
        return "BlockChannel";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nChannel);
        PARSE_PARAM(out m_bBlock);
        
        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nChannel");
        DEFINE_PARAM("bool", "m_bBlock");
    }

    /// <summary>
    /// Asks the server to block or unblock the channel's text; the reply updates the chat
    /// processor's block settings.
    /// </summary>
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        pCore.ChatProcessor.BlockChannel(m_nChannel, m_bBlock);

        return true;
    }
}

/*
 * Reads a ChannelBlockInfo from the chat processor and writes six lines, in order World, System,
 * Guild, Private, Team and Group. Each line shows the text flag and then the voice flag. A null
 * result makes the command return false with an empty message.
 */
using GameCore;
using OBBENOR;


	
	/// <summary>
	/// Console command "GetChannelBlockInfo": takes no parameters and prints the account's block
	/// setting for each chat channel, text and voice.
	/// </summary>
	public class GM_GetChannelBlockInfo: CGMFunc
	{
        public GM_GetChannelBlockInfo()
        {	
        }
		
		public override string GetGMFuncName()
		{
			return "GetChannelBlockInfo";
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
            CCore pCore = pUserData as CCore;
            ChannelBlockInfo oInfo = pCore.ChatProcessor.GetChannelBlockInfo();
            if (oInfo == null)
            {
                return false;
            }

            // Booleans concatenate as "True" or "False". A world channel with text blocked and
            // voice open therefore prints "World: True voice False", followed by a newline so each
            // channel sits on its own line.
            strReturnMessage += "World: " + oInfo.m_bWorldBlocked + " voice " + oInfo.m_bWorldVoiceBlocked + "\n";
            strReturnMessage += "System: " + oInfo.m_bSystemBlocked + " voice " + oInfo.m_bSystemVoiceBlocked + "\n";
            strReturnMessage += "Guild: " + oInfo.m_bGuildBlocked + " voice " + oInfo.m_bGuildVoiceBlocked + "\n";
            strReturnMessage += "Private: " + oInfo.m_bPrivateBlocked + " voice " + oInfo.m_bPrivateVoiceBlocked + "\n";
            strReturnMessage += "Team: " + oInfo.m_bTeamBlocked + " voice " + oInfo.m_bTeamVoiceBlocked + "\n";
            strReturnMessage += "Group: " + oInfo.m_bGroupBlocked + " voice " + oInfo.m_bGroupVoiceBlocked + "\n";
            return true;
        }
	}

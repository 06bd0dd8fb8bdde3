/*
 * Defines the campaign messages: each class passes its own MessageType to the Message base, and
 * the cutscene and chat messages also carry the name or ID given at construction.
 */
using core.message;

namespace GameCore
{
	/// <summary>
	/// 过场动画消息
	/// </summary>
	public class CutSceneMessage : Message
    {
        private string m_strCutSceneName;

		public CutSceneMessage(string strCutSceneName)
			: base(MessageType.CutScene)
        {
            m_strCutSceneName = strCutSceneName;
        }

		public string CutSceneName
        {
            get { return m_strCutSceneName; }
        }
    }

	/// <summary>
	/// 对白消息
	/// </summary>
	public class ChatMessage : Message
	{
		private string m_strChatID;
		
		public ChatMessage(string strChatID)
				: base(MessageType.Chat)
		{
			m_strChatID = strChatID;
		}
		
		public string ChatID
		{
			get { return m_strChatID; }
		}
	}
	
	/// <summary>
	/// 胜利消息
	/// </summary>
	public class SuccessCampaignMessage : Message
	{
		/// <summary>
		/// Carries no data; the MessageType alone signals the result, as it does for
		/// FailCampaignMessage below.
		/// </summary>
		public SuccessCampaignMessage() : base(MessageType.SuccessCampaign)
		{
		}
	}
	
	/// <summary>
	/// 失败消息
	/// </summary>
	public class FailCampaignMessage : Message
	{
		public FailCampaignMessage() : base(MessageType.FailCampaign)
		{
		}
	}
}

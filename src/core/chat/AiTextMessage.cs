using core.message;

namespace core.chat
{
	/// <summary>
	/// A line of text an AI shows on the battle screen for one of its units.
	/// </summary>
	public class AiTextMessage : Message
	{
		public AiTextMessage(GameCore.CUnit unit, string strText) : base(MessageType.AiText)
		{
			Unit = unit;
			Text = strText;
		}

		public GameCore.CUnit Unit { get; private set; }

		public string Text { get; private set; }
	}
}

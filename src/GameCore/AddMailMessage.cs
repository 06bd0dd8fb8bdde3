/*
 * Carries the ID of a newly added mail to listeners as an AddMail message.
 */
using System;
using core.message;

namespace GameCore
{
	public class AddMailMessage : Message
	{
		private UInt32 m_dwMailID;

		public AddMailMessage(UInt32 dwMailID) : base(core.message.MessageType.AddMail)
		{
			m_dwMailID = dwMailID;
		}

		public UInt32 MailID
		{
			get { return m_dwMailID; }
		}
    }
}

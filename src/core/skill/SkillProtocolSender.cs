/*
 * Sends skill notifications to the server for one unit, as a unit component hooked to the message
 * dispatcher of the owner's core. Init stores the owner and subscribes three handlers. UnInit must
 * run later to remove them, because every handler reads Owner. Each handler ignores messages from
 * other casters or from a missing or offline scene. For the rest it fills a protocol template
 * fetched from the core by a numeric key, then sends it.
 */
using System;
using core.message;
using core.process;
using core.skill;
using core.unit;
using GameCore;
using OBBENOR;
namespace core.skill
{
	public class SkillProtocolSender : IUnitComponent
	{
		public EUnitComponentType Type
		{
			get
			{
				return EUnitComponentType.SkillProtocolSender;
			}
		}
		public CUnit Owner
		{
			get;
			private set;
		}
		public SkillProtocolSender()
		{
		}
		/// <summary>
		/// Owner is set before the handlers are added, because any message that arrives after
		/// subscription is compared with Owner. Returns true in every case.
		/// </summary>
		public bool Init(CUnit unit)
		{
			this.Owner = unit;
			Dispatcher messageDispatcher = this.Owner.Core.MessageDispatcher;
			messageDispatcher.AddHandler(MessageType.SkillBegin, new MessageHandlerDelegate(this.OnBegin));
			messageDispatcher.AddHandler(MessageType.SkillStateChanged, new MessageHandlerDelegate(this.OnCancel));
			messageDispatcher.AddHandler(MessageType.SkillSectionEnd, new MessageHandlerDelegate(this.OnSectionEnd));
			return true;
		}
		/// <summary>
		/// Removes the handlers in reverse order. New delegate instances still match, since .NET
		/// delegates are equal when their target and method match. Owner is cleared last because it
		/// is needed to reach the dispatcher.
		/// </summary>
		public void UnInit()
		{
			Dispatcher messageDispatcher = this.Owner.Core.MessageDispatcher;
			messageDispatcher.RemoveHandler(MessageType.SkillSectionEnd, new MessageHandlerDelegate(this.OnSectionEnd));
			messageDispatcher.RemoveHandler(MessageType.SkillStateChanged, new MessageHandlerDelegate(this.OnCancel));
			messageDispatcher.RemoveHandler(MessageType.SkillBegin, new MessageHandlerDelegate(this.OnBegin));
			this.Owner = null;
		}
		private void OnBegin(Message msg)
		{
			SkillBeginMessage skillBeginMessage = msg as SkillBeginMessage;
			// Handlers are registered by message type, not by unit, so the ReferenceEquals check
			// drops skills cast by other units.
			if (skillBeginMessage.Caster != null && object.ReferenceEquals(this.Owner, skillBeginMessage.Caster) && skillBeginMessage.Caster.Scene != null && !skillBeginMessage.Caster.Scene.IsOfflineScene && skillBeginMessage.Stage != SkillSource.Parent)
			{
				// Sent with CallRpc using the same key that fetched the template, while the other
				// two handlers use SendProtocol.
				SkillBeginArg skillBeginArg = this.Owner.Core.GetSendProtocolTemplate(500u) as SkillBeginArg;
				skillBeginArg.m_wSkillID = skillBeginMessage.Skill.ID;
				this.Owner.Core.CallRpc(500u, skillBeginArg);
				CLogProcessor.Instance().LOG_DBG("Send Skill Begin Protocol", new object[0]);
			}
		}
		private void OnCancel(Message msg)
		{
			SkillStateChangedMessage skillStateChangedMessage = msg as SkillStateChangedMessage;
			// Sends a cancel only when NewState is ProcessState.Failed; all other state changes
			// are ignored.
			if (skillStateChangedMessage.Caster != null && object.ReferenceEquals(this.Owner, skillStateChangedMessage.Caster) && skillStateChangedMessage.Caster.Scene != null && !skillStateChangedMessage.Caster.Scene.IsOfflineScene && skillStateChangedMessage.Stage != SkillSource.Parent && skillStateChangedMessage.NewState == ProcessState.Failed)
			{
				PtcC2GNtf_CancelSkill ptcC2GNtf_CancelSkill = this.Owner.Core.GetSendProtocolTemplate(501u) as PtcC2GNtf_CancelSkill;
				ptcC2GNtf_CancelSkill.m_wSkillID = skillStateChangedMessage.Skill.ID;
				this.Owner.Core.SendProtocol(ptcC2GNtf_CancelSkill);
			}
		}
		private void OnSectionEnd(Message msg)
		{
			SkillSectionEndMessage skillSectionEndMessage = msg as SkillSectionEndMessage;
			// There is no Stage check here because SkillSectionEndMessage has no Stage property.
			if (skillSectionEndMessage.Caster != null && object.ReferenceEquals(this.Owner, skillSectionEndMessage.Caster) && skillSectionEndMessage.Caster.Scene != null && !skillSectionEndMessage.Caster.Scene.IsOfflineScene)
			{
				PtcC2GNtf_CastSkillSection ptcC2GNtf_CastSkillSection = this.Owner.Core.GetSendProtocolTemplate(502u) as PtcC2GNtf_CastSkillSection;
				ptcC2GNtf_CastSkillSection.m_wSkillID = skillSectionEndMessage.Skill.ID;
				ptcC2GNtf_CastSkillSection.m_wNextSkillID = skillSectionEndMessage.NextSkillID;
				this.Owner.Core.SendProtocol(ptcC2GNtf_CastSkillSection);
				CLogProcessor.Instance().LOG_DBG("Send Skill Section Protocol", new object[0]);
			}
		}
		public void PostInit()
		{
		}
	}
}

/*
 * Defines message payloads, each passing its own MessageType to the Message base and exposing
 * read-only properties. Also defines UnitStatus, a unit component that tracks status flags as
 * counts. Setting a status true raises its count and setting it false lowers it; only the change
 * from 0 to 1 or from 1 to 0 fires OnStatusChanged and posts a UnitStatusMessage through the
 * core's dispatcher. UnitStatus hooks the LearnedSkill component's hit event in PostInit and
 * unhooks it in UnInit, so LearnedSkill must be attached before PostInit for the hook to be made.
 */
using core.message;

namespace core.unit
{
	public class AttributeChangedMessage : Message
	{
		/// <summary>
		/// Carries both values so receivers can see the direction and size of a change; for
		/// example, 120 to 95 is a drop of 25.
		/// </summary>
		public AttributeChangedMessage(IAttributes attributes, EAttribute type, int oldValue, int newValue) : base(MessageType.AttributeChanged)
		{
			Attributes = attributes;
			AttributeType = type;
			OldValue = oldValue;
			NewValue = newValue;
		}

		public IAttributes Attributes { get; private set; }
		public EAttribute AttributeType { get; private set; }
		public int OldValue { get; private set; }
		public int NewValue { get; private set; }
	}
}

namespace core.unit
{
	public class UnitDiedMessage : Message
	{
		public UnitDiedMessage(GameCore.CUnit unit) : base(MessageType.UnitDied)
		{
			Unit = unit;
			OBBENOR.CLogProcessor.Instance().LOG_DBG("create unitdiedmsg unitid = {0}",unit.UnitID);
		}

		public GameCore.CUnit Unit { get; private set; }
	}

	public class PlayerOperateMessage : Message
	{
		public PlayerOperateMessage(GameCore.CUnit unit, EMoveState ems) : base(MessageType.PlayerOperate)
		{
			Unit = unit;
			MoveState = ems;
		}

		public EMoveState MoveState { get; private set; }
		public GameCore.CUnit Unit { get; private set; }
	}

    public class FlyingBodyMessage : Message
    {
        public FlyingBodyMessage(GameCore.CUnit caster, GameCore.CUnit body)
            : base(MessageType.FlyingBody)
        {
            Caster = caster;
            Body = body;
        }

        /// <summary>
        /// Resolves both IDs in the singleton core's current scene at construction time, so the
        /// message holds unit references rather than IDs.
        /// </summary>
        public FlyingBodyMessage(uint casterID, uint bodyID)
            : this(GameCore.CSingletonCore.Instance().Core.Scene.GetUnit(casterID), GameCore.CSingletonCore.Instance().Core.Scene.GetUnit(bodyID))
        {
        }

        public GameCore.CUnit Caster { get; private set; }
        public GameCore.CUnit Body { get; private set; }
    }
}

namespace core.unit
{
	public class ChangeHeroCDStart : Message
	{
        public ChangeHeroCDStart(int cdTime) : base(MessageType.ChangeHeroCDStart)
		{
            TimeSecond = cdTime;
		}

        public int TimeSecond { get; private set; }
	}
}

namespace core.unit
{
	public class OnCanMoveMsg : Message
	{
		public OnCanMoveMsg(GameCore.CUnit unit) : base(MessageType.OnCanMove)
		{
			Unit = unit;
		}
		
		public GameCore.CUnit Unit { get; private set; }
	}

	public class UnitRigidMessage : Message
	{
		public UnitRigidMessage(GameCore.CUnit unit) : base(MessageType.UnitRigid)
		{
			Unit = unit;
		}

		public GameCore.CUnit Unit { get; private set; }
	}

	public class ChangeFractionMessage : Message
	{
		public ChangeFractionMessage(GameCore.CUnit unit) : base(MessageType.ChangeFraction)
		{
			Unit = unit;
		}

		public GameCore.CUnit Unit { get; private set; }
	}
}

namespace core.unit
{
	public class UnitStatusMessage : Message
	{
		public UnitStatusMessage(UnitStatus status, EUnitStatus statusType, bool value) : base(MessageType.StatusChanged)
		{
			Status = status;
			StatusType = statusType;
			Value = value;
		}

		public UnitStatus Status { get; private set; }
		public EUnitStatus StatusType { get; private set; }
		public bool Value { get; private set; }
	}
}

namespace core.unit
{
	public class UnitStatus : IUnitComponent
	{
        public UnitStatus()
        {
            
        }

		/// <summary>
		/// Raised synchronously before the UnitStatusMessage is posted, and only when a status
		/// switches between inactive and active.
		/// </summary>
		public event StatusChangedHandler OnStatusChanged;

		public EUnitComponentType Type
		{
			get
			{
				return EUnitComponentType.Status;
			}
		}

		public GameCore.CUnit Owner { get; private set; }

        public uint ChangerID { get; set; }

        /// <summary>
        /// One counter per EUnitStatus value, indexed by the enum's integer value. A status is
        /// active while its counter is above zero.
        /// </summary>
        private byte[] statusCount = new byte[6];

		/// <summary>
		/// Resets every counter, so an initialised unit starts with no active status. Event hooking
		/// is left to PostInit.
		/// </summary>
		public bool Init(GameCore.CUnit unit)
		{
			Owner = unit;
			for (int i = 0; i < statusCount.Length; ++i)
			{
				statusCount[i] = 0;
			}
			return true;
		}

		/// <summary>
		/// When the owner is hit, the hit target's Sleep status is cleared outright through
		/// ClearStatus, however many sources had set it.
		/// </summary>
		private void ls_OnBeHit(core.skill.SkillHitMessage shMsg)
		{
			if (shMsg.Target != null)
			{
				UnitStatus status = shMsg.Target.GetComponent(EUnitComponentType.Status) as UnitStatus;
				if (status != null)
				{
					status.ClearStatus(EUnitStatus.Sleep);
				}
			}
		}

		/// <summary>
		/// Detaches the hit handler added in PostInit. It looks LearnedSkill up again, so it
		/// detaches only if that component is still set on the owner.
		/// </summary>
		public void UnInit()
		{
			core.skill.ILearnedSkill ls = Owner.GetComponent(EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
			if (ls != null)
			{
				ls.OnBeHit -= ls_OnBeHit;
			}
		}

		/// <summary>
		/// Counting lets overlapping sources share one status. Two true sets give a count of 2; one
		/// false leaves 1, still active and with no event; the second false drops it to 0 and
		/// fires. False on an inactive status does nothing.
		/// </summary>
		public bool this[EUnitStatus status]
		{
			get
			{
				return statusCount[(int)status] > 0;
			}
			set
			{
				if (value)
				{
					statusCount[(int)status]++;
					if (statusCount[(int)status] == 1)
					{
						if (OnStatusChanged != null)
						{
							OnStatusChanged(this, status, true);
						}
						UnitStatusMessage m = new UnitStatusMessage(this, status, true);
						Owner.Core.MessageDispatcher.PostMessage(m);
						OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0} status {1} true",Owner.UnitID,status);
					}
				}
				else if (statusCount[(int)status] > 0)
				{
					statusCount[(int)status]--;
					if (statusCount[(int)status] == 0)
					{
						if (OnStatusChanged != null)
						{
							OnStatusChanged(this, status, false);
						}
						UnitStatusMessage m = new UnitStatusMessage(this, status, false);
						Owner.Core.MessageDispatcher.PostMessage(m);
						OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0} status {1} false", Owner.UnitID, status);

					}
				}
			}
		}

		/// <summary>
		/// Unlike the setter, this drops the count straight to 0 and fires once, so a count of 3
		/// becomes 0 with a single false event. It does nothing when the status is inactive.
		/// </summary>
		public void ClearStatus(EUnitStatus status)
		{
			if (this[status])
			{
				statusCount[(int)status] = 0;

				if (OnStatusChanged != null)
				{
					OnStatusChanged(this, status, false);
				}

				UnitStatusMessage m = new UnitStatusMessage(this, status, false);
				Owner.Core.MessageDispatcher.PostMessage(m);

				OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0} status {1} clear", Owner.UnitID, status);
			}
		}

		/// <summary>
		/// Subscribes to the hit event only if a LearnedSkill component is already attached to the
		/// owner.
		/// </summary>
		public void PostInit()
		{
			core.skill.ILearnedSkill ls = Owner.GetComponent(EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
			if (ls != null)
			{
			    ls.OnBeHit += new System.Action<core.skill.SkillHitMessage>(ls_OnBeHit);
			}
		}
	}
}

/*
 * Defines the message payloads that the skill system posts through the core message dispatcher.
 * Each one fixes its MessageType in the base constructor so handlers can be registered by type.
 * Most carry the casting unit plus skill, level, timing or position data, in properties that only
 * the constructor sets. Many classes have two constructors: one takes resolved units and marks
 * Source as Client, and one takes numeric IDs, resolves them through the singleton core, then
 * overwrites Source with Server. The begin, end and state-changed messages instead take Source and
 * Stage as arguments and leave both publicly settable.
 */
using core.message;
using core.process;
using GameCore;
namespace core.skill
{
	/// <summary>
	/// Raised when a caster starts a skill. SkillProtocolSender reads Caster, Skill and Stage from
	/// it and ignores messages whose Stage is SkillSource.Parent.
	/// </summary>
	public class SkillBeginMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		/// <summary>
		/// Stored exactly as passed in; the constructor does not clamp or check the value.
		/// </summary>
		public float Acceleration
		{
			get;
			private set;
		}
		/// <summary>
		/// Source and Stage have public setters, unlike the other properties, so a handler that
		/// receives this message can change them after construction.
		/// </summary>
		public SkillSource Source
		{
			get;
			set;
		}
		public SkillSource Stage
		{
			get;
			set;
		}
		public SkillBeginMessage(CUnit caster, GameCore.Skill skill, ushort level, float acceleration, SkillSource source, SkillSource stage) : base(MessageType.SkillBegin)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
			this.Acceleration = acceleration;
			this.Source = source;
			this.Stage = stage;
		}
	}
	/// <summary>
	/// Closes a skill and also names what follows it through NextSkill and NextLevel. As in the
	/// begin message, Source and Stage stay publicly settable.
	/// </summary>
	public class SkillEndMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public GameCore.Skill NextSkill
		{
			get;
			private set;
		}
		public ushort NextLevel
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			set;
		}
		public SkillSource Stage
		{
			get;
			set;
		}
		public SkillEndMessage(CUnit caster, GameCore.Skill skill, ushort level, GameCore.Skill nextSkill, ushort nextLevel, SkillSource source, SkillSource stage) : base(MessageType.SkillEnd)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
			this.NextSkill = nextSkill;
			this.NextLevel = nextLevel;
			this.Source = source;
			this.Stage = stage;
		}
	}
	/// <summary>
	/// Reports one skill hit on a target, with its damage amount, damage type, present ID and
	/// result code.
	/// </summary>
	public class SkillHitMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public CUnit Target
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public int Damage
		{
			get;
			private set;
		}
		public EDamageType DamageType
		{
			get;
			private set;
		}
		public int PresentID
		{
			get;
			private set;
		}
		public ESkillResult Result
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		/// <summary>
		/// This overload always sets Source to Client. The ID-based overload below runs it first
		/// and then overwrites Source.
		/// </summary>
		public SkillHitMessage(CUnit caster, CUnit target, GameCore.Skill skill, ushort level, int damage, EDamageType type, int presentID, ESkillResult result) : base(MessageType.SkillHit)
		{
			this.Caster = caster;
			this.Target = target;
			this.Skill = skill;
			this.Level = level;
			this.Damage = damage;
			this.DamageType = type;
			this.PresentID = presentID;
			this.Result = result;
			this.Source = SkillSource.Client;
		}
		/// <summary>
		/// Looks up caster and target in the scene and the skill in the skill manager, then
		/// delegates to the overload above. All three lookups finish before this body sets Source
		/// to Server, and their results are stored with no null check.
		/// </summary>
		public SkillHitMessage(uint casterID, uint targetID, ushort skillID, ushort level, int damage, EDamageType type, int presentID, ESkillResult result) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), CSingletonCore.Instance().Core.Scene.GetUnit(targetID), CSingletonCore.Instance().Core.SkillManager.Find(skillID), level, damage, type, presentID, result)
		{
			this.Source = SkillSource.Server;
		}
	}
	/// <summary>
	/// Carries a coefficient and a duration for a caster's skill. There is no Source property and
	/// only the object-based constructor exists.
	/// </summary>
	public class ScaleSkillTimeMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public float Coef
		{
			get;
			private set;
		}
		public uint Duration
		{
			get;
			private set;
		}
		public ScaleSkillTimeMessage(CUnit caster, GameCore.Skill skill, float coef, uint duration) : base(MessageType.ScaleSkillTime)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Coef = coef;
			this.Duration = duration;
		}
	}
	/// <summary>
	/// The target unit is stored in the Entity property, not in a property named Target.
	/// </summary>
	public class SkillHurtMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public CUnit Entity
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		public SkillHurtMessage(CUnit caster, CUnit target) : base(MessageType.SkillHurt)
		{
			this.Caster = caster;
			this.Entity = target;
			this.Source = SkillSource.Client;
		}
		/// <summary>
		/// Follows the same pattern as the hit message: both units are looked up in the scene by
		/// ID, then Source becomes Server.
		/// </summary>
		public SkillHurtMessage(uint casterID, uint targetID) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), CSingletonCore.Instance().Core.Scene.GetUnit(targetID))
		{
			this.Source = SkillSource.Server;
		}
	}
	/// <summary>
	/// Posted when a skill process moves from OldState to NewState. SkillProtocolSender acts on it
	/// only when NewState is ProcessState.Failed and Stage is not Parent.
	/// </summary>
	public class SkillStateChangedMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public ProcessState OldState
		{
			get;
			private set;
		}
		public ProcessState NewState
		{
			get;
			private set;
		}
		public GameCore.Skill NextSkill
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			set;
		}
		public SkillSource Stage
		{
			get;
			set;
		}
		public SkillStateChangedMessage(CUnit caster, GameCore.Skill skill, ushort level, ProcessState oldState, ProcessState newState, GameCore.Skill nextSkill, SkillSource source, SkillSource stage) : base(MessageType.SkillStateChanged)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
			this.OldState = oldState;
			this.NewState = newState;
			this.NextSkill = nextSkill;
			this.Source = source;
			this.Stage = stage;
		}
	}
	/// <summary>
	/// Names its units Healer and Patient instead of Caster and Target. It carries the heal amount
	/// and a present ID.
	/// </summary>
	public class SkillHealMessage : Message
	{
		public CUnit Healer
		{
			get;
			private set;
		}
		public CUnit Patient
		{
			get;
			private set;
		}
		public int HealValue
		{
			get;
			private set;
		}
		public int PresentID
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		public SkillHealMessage(CUnit healer, CUnit patient, int healValue, int presentID) : base(MessageType.SkillHeal)
		{
			this.Healer = healer;
			this.Patient = patient;
			this.HealValue = healValue;
			this.PresentID = presentID;
			this.Source = SkillSource.Client;
		}
		/// <summary>
		/// Unlike the other ID-based overloads in this file, this one resolves both units through
		/// the core's UnitFactory instead of through Scene.
		/// </summary>
		public SkillHealMessage(uint healerID, uint patientID, int healValue, int presentID) : this(CSingletonCore.Instance().Core.UnitFactory.GetUnit(healerID), CSingletonCore.Instance().Core.UnitFactory.GetUnit(patientID), healValue, presentID)
		{
			this.Source = SkillSource.Server;
		}
	}
	/// <summary>
	/// Pairs a destination point with a duration for the target. Both values are stored as given.
	/// </summary>
	public class SkillHitBackMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public CUnit Target
		{
			get;
			private set;
		}
		public FloatVector3 Destination
		{
			get;
			private set;
		}
		public float Duration
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		public SkillHitBackMessage(CUnit caster, CUnit target, FloatVector3 destination, float duration) : base(MessageType.SkillHitBack)
		{
			this.Caster = caster;
			this.Target = target;
			this.Destination = destination;
			this.Duration = duration;
			this.Source = SkillSource.Client;
		}
		public SkillHitBackMessage(uint casterID, uint targetID, FloatVector3 destination, float duration) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), CSingletonCore.Instance().Core.Scene.GetUnit(targetID), destination, duration)
		{
			this.Source = SkillSource.Server;
		}
	}
	/// <summary>
	/// Keeps MoveDuration and TotalDuration as separate values; the constructor does not check how
	/// they relate to each other.
	/// </summary>
	public class SkillHitFlyMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public CUnit Target
		{
			get;
			private set;
		}
		public FloatVector3 Destination
		{
			get;
			private set;
		}
		public float MoveDuration
		{
			get;
			private set;
		}
		public float TotalDuration
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		public SkillHitFlyMessage(CUnit caster, CUnit target, FloatVector3 destination, float moveDuration, float totalDuration) : base(MessageType.SkillHitFly)
		{
			this.Caster = caster;
			this.Target = target;
			this.Destination = destination;
			this.MoveDuration = moveDuration;
			this.TotalDuration = totalDuration;
			this.Source = SkillSource.Client;
		}
		public SkillHitFlyMessage(uint casterID, uint targetID, FloatVector3 destination, float moveDuration, float totalDuration) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), CSingletonCore.Instance().Core.Scene.GetUnit(targetID), destination, moveDuration, totalDuration)
		{
			this.Source = SkillSource.Server;
		}
	}
	public class SkillChargeMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public CUnit Target
		{
			get;
			private set;
		}
		public ushort TargetSkillID
		{
			get;
			private set;
		}
		public bool CheckBoundingBox
		{
			get;
			private set;
		}
		public float SpeedOrTime
		{
			get;
			private set;
		}
		public ESkillChargeType ChargeType
		{
			get;
			private set;
		}
		public float MaxTime
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		/// <summary>
		/// The float param is copied unchanged into SpeedOrTime. The constructor never looks at
		/// chargeType, so any reading of the value by charge type happens in the code that handles
		/// this message.
		/// </summary>
		public SkillChargeMessage(CUnit caster, CUnit target, ushort targetSkillID, bool checkBBox, float param, ESkillChargeType chargeType, float maxTime) : base(MessageType.SkillCharge)
		{
			this.Caster = caster;
			this.Target = target;
			this.TargetSkillID = targetSkillID;
			this.CheckBoundingBox = checkBBox;
			this.SpeedOrTime = param;
			this.ChargeType = chargeType;
			this.MaxTime = maxTime;
			this.Source = SkillSource.Client;
		}
		/// <summary>
		/// Only the caster and target are resolved here; targetSkillID stays a raw numeric ID.
		/// </summary>
		public SkillChargeMessage(uint casterID, uint targetID, ushort targetSkillID, bool checkBBox, float param, ESkillChargeType chargeType, float maxTime) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), CSingletonCore.Instance().Core.Scene.GetUnit(targetID), targetSkillID, checkBBox, param, chargeType, maxTime)
		{
			this.Source = SkillSource.Server;
		}
	}
	/// <summary>
	/// Carries a caster, a target and a duration. SkillFloatMessage below has the same shape under
	/// its own MessageType.
	/// </summary>
	public class SkillDownMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public CUnit Target
		{
			get;
			private set;
		}
		public float Duration
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		public SkillDownMessage(CUnit caster, CUnit target, float duration) : base(MessageType.SkillDown)
		{
			this.Caster = caster;
			this.Target = target;
			this.Duration = duration;
			this.Source = SkillSource.Client;
		}
		public SkillDownMessage(uint casterID, uint targetID, float duration) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), CSingletonCore.Instance().Core.Scene.GetUnit(targetID), duration)
		{
			this.Source = SkillSource.Server;
		}
	}
	public class SkillFloatMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public CUnit Target
		{
			get;
			private set;
		}
		public float Duration
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		public SkillFloatMessage(CUnit caster, CUnit target, float duration) : base(MessageType.SkillFloat)
		{
			this.Caster = caster;
			this.Target = target;
			this.Duration = duration;
			this.Source = SkillSource.Client;
		}
		public SkillFloatMessage(uint casterID, uint targetID, float duration) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), CSingletonCore.Instance().Core.Scene.GetUnit(targetID), duration)
		{
			this.Source = SkillSource.Server;
		}
	}
	/// <summary>
	/// The single unit, named target in both constructors, ends up in the Caster property; there is
	/// no separate Target property.
	/// </summary>
	public class SkillForwardMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public FloatVector3 Destination
		{
			get;
			private set;
		}
		public float Duration
		{
			get;
			private set;
		}
		public bool ForwardThrough
		{
			get;
			private set;
		}
		public SkillSource Source
		{
			get;
			private set;
		}
		public SkillForwardMessage(CUnit target, FloatVector3 destination, float duration, bool forwardThrough) : base(MessageType.SkillForward)
		{
			this.Caster = target;
			this.Destination = destination;
			this.Duration = duration;
			this.ForwardThrough = forwardThrough;
			this.Source = SkillSource.Client;
		}
		public SkillForwardMessage(uint targetID, FloatVector3 destination, float duration, bool forwardThrough) : this(CSingletonCore.Instance().Core.Scene.GetUnit(targetID), destination, duration, forwardThrough)
		{
			this.Source = SkillSource.Server;
		}
	}
	/// <summary>
	/// When the caster is its owner, SkillProtocolSender sends Skill.ID and NextSkillID to the
	/// server. NextSkillID stays a raw ID and is never resolved to a skill.
	/// </summary>
	public class SkillSectionEndMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public ushort NextSkillID
		{
			get;
			private set;
		}
		public SkillSectionEndMessage(CUnit caster, GameCore.Skill skill, ushort level, ushort nextSkillID) : base(MessageType.SkillSectionEnd)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
			this.NextSkillID = nextSkillID;
		}
	}
	/// <summary>
	/// Has no Source property, so the ID-based overload only resolves the caster through the scene
	/// and adds nothing else.
	/// </summary>
	public class SkillHitComboMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public uint HitCombo
		{
			get;
			private set;
		}
		public SkillHitComboMessage(CUnit caster, uint combo) : base(MessageType.SkillHitCombo)
		{
			this.Caster = caster;
			this.HitCombo = combo;
		}
		public SkillHitComboMessage(uint casterID, uint combo) : this(CSingletonCore.Instance().Core.Scene.GetUnit(casterID), combo)
		{
		}
	}
	/// <summary>
	/// The casting messages carry no Source or Stage. Time is an unsigned integer passed through
	/// without conversion.
	/// </summary>
	public class SkillCastingBeginMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public uint Time
		{
			get;
			private set;
		}
		public SkillCastingBeginMessage(CUnit caster, GameCore.Skill skill, ushort level, uint time) : base(MessageType.SkillCastingBegin)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
			this.Time = time;
		}
	}
	/// <summary>
	/// The end, cancelled and interrupted casting messages hold the same three fields and differ
	/// only in their MessageType.
	/// </summary>
	public class SkillCastingEndMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public SkillCastingEndMessage(CUnit caster, GameCore.Skill skill, ushort level) : base(MessageType.SkillCastingEnd)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
		}
	}
	public class SkillCastingCancelledMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public SkillCastingCancelledMessage(CUnit caster, GameCore.Skill skill, ushort level) : base(MessageType.SkillCastingCancelled)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
		}
	}
	public class SkillCastingInterruptedMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public GameCore.Skill Skill
		{
			get;
			private set;
		}
		public ushort Level
		{
			get;
			private set;
		}
		public SkillCastingInterruptedMessage(CUnit caster, GameCore.Skill skill, ushort level) : base(MessageType.SkillCastingInterrupted)
		{
			this.Caster = caster;
			this.Skill = skill;
			this.Level = level;
		}
	}
	/// <summary>
	/// Carries only the unit. The MessageType member it passes is named SkillAbsort.
	/// </summary>
	public class SkillAbsorbMessage : Message
	{
		public CUnit Target
		{
			get;
			private set;
		}
		public SkillAbsorbMessage(CUnit target) : base(MessageType.SkillAbsort)
		{
			this.Target = target;
		}
	}
	public class SkillInvincibleMessage : Message
	{
		public CUnit Target
		{
			get;
			private set;
		}
		public SkillInvincibleMessage(CUnit target) : base(MessageType.SkillInvincible)
		{
			this.Target = target;
		}
	}
	/// <summary>
	/// Records a caster's skill ID changing from OldID to NewID. UnmapSkillMessage holds the same
	/// fields under its own MessageType.
	/// </summary>
	public class MapSkillMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public ushort OldID
		{
			get;
			private set;
		}
		public ushort NewID
		{
			get;
			private set;
		}
		public MapSkillMessage(CUnit caster, ushort oldID, ushort newID) : base(MessageType.MapSkill)
		{
			this.Caster = caster;
			this.OldID = oldID;
			this.NewID = newID;
		}
	}
	public class UnmapSkillMessage : Message
	{
		public CUnit Caster
		{
			get;
			private set;
		}
		public ushort OldID
		{
			get;
			private set;
		}
		public ushort NewID
		{
			get;
			private set;
		}
		public UnmapSkillMessage(CUnit caster, ushort oldID, ushort newID) : base(MessageType.UnmapSkill)
		{
			this.Caster = caster;
			this.OldID = oldID;
			this.NewID = newID;
		}
	}
}

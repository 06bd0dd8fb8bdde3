/*
 * Defines skill-related message payloads and protocols. Each one writes its fields to a
 * COctetsStream and reads them back in a fixed order. CData subclasses such as CastSkillInfo,
 * HitBack and HitFly are nested data. Each CProtocol subclass passes its PROTOCOL_TYPE number to
 * the base constructor. Clone copies an object by marshalling it into a new stream and
 * unmarshalling that stream into a fresh CreateData instance, so Marshal and UnMarshal must stay
 * field-for-field in step. The Process methods cast the callback to GameCore.CCore, look up units
 * by ID, and then either call a unit component or post messages to the MessageDispatcher; a
 * missing unit or component makes them do nothing.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;
using core.unit;
using core.skill;

/// <summary>
/// Payload of one cast section: the caster, skill and level, then one list per kind of effect.
/// PtcG2CNtf_CastSkillSection.Process turns each entry into a game message.
/// </summary>
public class CastSkillInfo : CData
{
	/// <summary>
	/// Caster ID shared by every entry: hits, hurts, knockbacks, charges, downs, floats, forwards
	/// and flying bodies are all posted with it, and it selects the unit whose combo recorder is
	/// updated. Heals carry their own healer ID instead.
	/// </summary>
	public uint m_dwCasterID;
	public ushort m_wSkillID;
	public ushort m_wSkillLevel;
	public List<SkillHit> m_oHit;
	public List<SkillHurt> m_oHurt;
	public List<SkillHeal> m_oHeal;
	public List<HitBack> m_oHitBack;
	public List<HitFly> m_oHitFly;
	public List<SkillCharge> m_oCharge;
	public List<SkillDown> m_oDown;
	public List<SkillFloat> m_oFloat;
	public List<SkillForward> m_oForward;
	/// <summary>
	/// Plain IDs; each becomes one FlyingBodyMessage paired with the caster.
	/// </summary>
	public List<uint> m_oFlyingBody;
	/// <summary>
	/// Values handed to the caster's HitComboRecorder.SetCombo in list order.
	/// </summary>
	public List<uint> m_oHitCombo;
	/// <summary>
	/// Each entry names a unit and a text that is shown on screen through that unit's UnitAiMgr.
	/// </summary>
	public List<SystemMsg> m_oMessage;

	/// <summary>
	/// Every list is created here, so none is null after construction. Clear and UnMarshal rely on
	/// this because they work on the existing lists rather than replacing them.
	/// </summary>
	public CastSkillInfo()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_oHit = new List<SkillHit>();
		m_oHurt = new List<SkillHurt>();
		m_oHeal = new List<SkillHeal>();
		m_oHitBack = new List<HitBack>();
		m_oHitFly = new List<HitFly>();
		m_oCharge = new List<SkillCharge>();
		m_oDown = new List<SkillDown>();
		m_oFloat = new List<SkillFloat>();
		m_oForward = new List<SkillForward>();
		m_oFlyingBody = new List<uint>();
		m_oHitCombo = new List<uint>();
		m_oMessage = new List<SystemMsg>();

	}

	/// <summary>
	/// Empties the lists in place instead of allocating new ones. Any outside reference to a list
	/// sees it emptied too.
	/// </summary>
	public override void Clear()
	{
		m_dwCasterID = 0;
		m_wSkillID = 0;
		m_wSkillLevel = 0;
		m_oHit.Clear();
		m_oHurt.Clear();
		m_oHeal.Clear();
		m_oHitBack.Clear();
		m_oHitFly.Clear();
		m_oCharge.Clear();
		m_oDown.Clear();
		m_oFloat.Clear();
		m_oForward.Clear();
		m_oFlyingBody.Clear();
		m_oHitCombo.Clear();
		m_oMessage.Clear();

	}

	public override CData CreateData()
	{
		return new CastSkillInfo();
	}

	/// <summary>
	/// Copies by serialization, so only fields written by Marshal reach the copy. A field added to
	/// the class but left out of Marshal would silently reset to its default in clones.
	/// </summary>
	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

/// <summary>
/// The order below is the wire layout. UnMarshal must read in exactly this sequence, or every later
/// field is read from the wrong bytes.
/// </summary>
public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_dwCasterID );
oct.Marshal( m_wSkillID );
oct.Marshal( m_wSkillLevel );
oct.Marshal( m_oHit );
oct.Marshal( m_oHurt );
oct.Marshal( m_oHeal );
oct.Marshal( m_oHitBack );
oct.Marshal( m_oHitFly );
oct.Marshal( m_oCharge );
oct.Marshal( m_oDown );
oct.Marshal( m_oFloat );
oct.Marshal( m_oForward );
oct.Marshal( m_oFlyingBody );
oct.Marshal( m_oHitCombo );
oct.Marshal( m_oMessage );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
// Value-typed fields are read through ref. Lists and nested objects are passed as instances and
// filled where they are, which is why the constructor must create them first.
oct.UnMarshal(ref m_dwCasterID);
oct.UnMarshal(ref m_wSkillID);
oct.UnMarshal(ref m_wSkillLevel);
oct.UnMarshal(m_oHit);
oct.UnMarshal(m_oHurt);
oct.UnMarshal(m_oHeal);
oct.UnMarshal(m_oHitBack);
oct.UnMarshal(m_oHitFly);
oct.UnMarshal(m_oCharge);
oct.UnMarshal(m_oDown);
oct.UnMarshal(m_oFloat);
oct.UnMarshal(m_oForward);
oct.UnMarshal(m_oFlyingBody);
oct.UnMarshal(m_oHitCombo);
oct.UnMarshal(m_oMessage);
return os;
}
}

/// <summary>
/// Knockback of one target: where it ends up and over what duration. It becomes a
/// SkillHitBackMessage together with the caster ID from the enclosing CastSkillInfo.
/// </summary>
public class HitBack : CData
{
	public uint m_dwTargetID;
	/// <summary>
	/// Created in the constructor and filled in place by UnMarshal, so it is never replaced after
	/// construction.
	/// </summary>
	public FloatVector3 m_oDestination;
	public float m_fDuration;

	public HitBack()
	{
		m_dwTargetID = 0;
		m_oDestination = new FloatVector3();
		m_fDuration = 0;

	}

	public override void Clear()
	{
		m_dwTargetID = 0;
		m_oDestination.Clear();
		m_fDuration = 0;

	}

	public override CData CreateData()
	{
		return new HitBack();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_dwTargetID );
oct.Marshal( m_oDestination );
oct.Marshal( m_fDuration );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_dwTargetID);
oct.UnMarshal(m_oDestination);
oct.UnMarshal(ref m_fDuration);
return os;
}
}

/// <summary>
/// Like HitBack, but it carries two durations that both go into SkillHitFlyMessage: one for the
/// movement to the destination and one for the whole effect.
/// </summary>
public class HitFly : CData
{
	public uint m_dwTargetID;
	public FloatVector3 m_oDestination;
	public float m_fMoveDuration;
	public float m_fTotalDuration;

	public HitFly()
	{
		m_dwTargetID = 0;
		m_oDestination = new FloatVector3();
		m_fMoveDuration = 0;
		m_fTotalDuration = 0;

	}

	public override void Clear()
	{
		m_dwTargetID = 0;
		m_oDestination.Clear();
		m_fMoveDuration = 0;
		m_fTotalDuration = 0;

	}

	public override CData CreateData()
	{
		return new HitFly();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_dwTargetID );
oct.Marshal( m_oDestination );
oct.Marshal( m_fMoveDuration );
oct.Marshal( m_fTotalDuration );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_dwTargetID);
oct.UnMarshal(m_oDestination);
oct.UnMarshal(ref m_fMoveDuration);
oct.UnMarshal(ref m_fTotalDuration);
return os;
}
}

/// <summary>
/// Carries only the skill ID to cancel. It has no Process method here, and IsCanCache returns true.
/// </summary>
public class PtcC2GNtf_CancelSkill : CProtocol
{
	/// <summary>
	/// Passed to the CProtocol base constructor by every instance. Sender and receiver must agree
	/// on it for the message to be matched to this class.
	/// </summary>
	public const uint PROTOCOL_TYPE = 501;
	public ushort m_wSkillID;

	public PtcC2GNtf_CancelSkill() : base(PROTOCOL_TYPE)
	{
		m_wSkillID = 0;

	}

	public override void Clear()
	{
		m_wSkillID = 0;

	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GNtf_CancelSkill();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_wSkillID );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_wSkillID);
return os;
}
}

/// <summary>
/// Sends a skill ID and the ID of the skill section that follows it; both are written as ushort in
/// that order. It has no Process method here.
/// </summary>
public class PtcC2GNtf_CastSkillSection : CProtocol
{
	public const uint PROTOCOL_TYPE = 502;
	public ushort m_wSkillID;
	public ushort m_wNextSkillID;

	public PtcC2GNtf_CastSkillSection() : base(PROTOCOL_TYPE)
	{
		m_wSkillID = 0;
		m_wNextSkillID = 0;

	}

	public override void Clear()
	{
		m_wSkillID = 0;
		m_wNextSkillID = 0;

	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcC2GNtf_CastSkillSection();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_wSkillID );
oct.Marshal( m_wNextSkillID );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_wSkillID);
oct.UnMarshal(ref m_wNextSkillID);
return os;
}
}


/// <summary>
/// Announces the start of a cast. Process forwards the SkillBegin data to the caster's LearnedSkill
/// component.
/// </summary>
public class PtcG2CNtf_CastSkillBegin : CProtocol
{
	public const uint PROTOCOL_TYPE = 503;
	public SkillBegin m_oInfo;

	public PtcG2CNtf_CastSkillBegin() : base(PROTOCOL_TYPE)
	{
		m_oInfo = new SkillBegin();

	}

	public override void Clear()
	{
		m_oInfo.Clear();

	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_CastSkillBegin();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_oInfo );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(m_oInfo);
return os;
}

	/// <summary>
	/// The caster is looked up through UnitFactory. If it is unknown or lacks a LearnedSkill
	/// component, the notification is dropped without an error.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore oGameCore = (GameCore.CCore) pNetworkCallBack;



		GameCore.CUnit unit = oGameCore.UnitFactory.GetUnit(m_oInfo.m_dwCasterID);
		if(unit != null) {
			ILearnedSkill learned_skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
			if(learned_skill != null) {
				// Only the skill ID, level and acceleration are handed over; the caster is implied
				// by the component's owner.
				learned_skill.CastServerSkill(m_oInfo.m_wSkillID, m_oInfo.m_wSkillLevel, m_oInfo.m_fAcceleration);
			}
		}





	}
}

/// <summary>
/// Ends a cast. The handler routes this to CancelSkill, not to a separate end call.
/// </summary>
public class PtcG2CNtf_CastSkillEnd : CProtocol
{
	public const uint PROTOCOL_TYPE = 505;
	public SkillEnd m_oInfo;

	public PtcG2CNtf_CastSkillEnd() : base(PROTOCOL_TYPE)
	{
		m_oInfo = new SkillEnd();

	}

	public override void Clear()
	{
		m_oInfo.Clear();

	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_CastSkillEnd();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_oInfo );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(m_oInfo);
return os;
}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore oGameCore = (GameCore.CCore) pNetworkCallBack;



		GameCore.CUnit unit = oGameCore.UnitFactory.GetUnit(m_oInfo.m_dwCasterID);
		if(unit != null) {
			ILearnedSkill learned_skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
			if(learned_skill != null) {
				// Only the skill ID is passed, so the component decides which active cast that ID
				// refers to.
				learned_skill.CancelSkill(m_oInfo.m_wSkillID);
			}
		}




	}
}
/// <summary>
/// Delivers the effects of one cast section. Process fans the CastSkillInfo lists out into game
/// messages.
/// </summary>
public class PtcG2CNtf_CastSkillSection : CProtocol
{
	public const uint PROTOCOL_TYPE = 504;
	public CastSkillInfo m_oInfo;

	public PtcG2CNtf_CastSkillSection() : base(PROTOCOL_TYPE)
	{
		m_oInfo = new CastSkillInfo();

	}

	public override void Clear()
	{
		m_oInfo.Clear();

	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_CastSkillSection();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_oInfo );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(m_oInfo);
return os;
}

	/// <summary>
	/// The effect kinds are handled in a fixed order: hits, hurts, heals, hit-backs, hit-flies,
	/// charges, downs, floats, forwards, flying bodies, combo values and on-screen texts. Messages
	/// are posted in that order, and an empty list posts nothing.
	/// </summary>
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore oGameCore = (GameCore.CCore) pNetworkCallBack;



		for(int i=0; i<m_oInfo.m_oHit.Count; i++) {
			SkillHit skill_hit = m_oInfo.m_oHit[i];
			SkillHitMessage hit_message = new SkillHitMessage(m_oInfo.m_dwCasterID, skill_hit.m_dwTargetID, m_oInfo.m_wSkillID, m_oInfo.m_wSkillLevel, skill_hit.m_nDamage, skill_hit.m_eDamageType, skill_hit.m_nPresentID, skill_hit.m_eResult);
			// A hit whose message has no resolved Target is dropped entirely, including its absorb
			// effect. For example, with two hits where only the second target resolves, one
			// SkillHitMessage is posted, plus one SkillAbsorbMessage only if that second hit has
			// m_bAbsorb set.
			if(hit_message.Target != null) {
				oGameCore.MessageDispatcher.PostMessage(hit_message);

				if(skill_hit.m_bAbsorb) { // 吸收效果
					// Built from the target that the hit message resolved, not from the raw target
					// ID.
					SkillAbsorbMessage absob_message = new SkillAbsorbMessage(hit_message.Target);
					oGameCore.MessageDispatcher.PostMessage(absob_message);
				}

			}
		}

		for(int i=0; i<m_oInfo.m_oHurt.Count; i++) {
			SkillHurt skill_hurt = m_oInfo.m_oHurt[i];
			// Hurts, heals and the later effect kinds are posted without checking whether their
			// units exist; any such check is left to the message classes or their receivers.
			SkillHurtMessage hurt_message = new SkillHurtMessage(m_oInfo.m_dwCasterID, skill_hurt.m_dwTargetID);
			oGameCore.MessageDispatcher.PostMessage(hurt_message);
		}

		for(int i=0; i<m_oInfo.m_oHeal.Count; i++) {
			SkillHeal skill_heal = m_oInfo.m_oHeal[i];
			// The healer comes from the entry, not from the caster. Note the argument order: value
			// before present ID, the reverse of the SkillHeal field naming order.
			SkillHealMessage heal_message = new SkillHealMessage(skill_heal.m_dwHealerID, skill_heal.m_dwPatientID, skill_heal.m_nValue, skill_heal.m_nPresentID);
			oGameCore.MessageDispatcher.PostMessage(heal_message);
		}

		for(int i=0; i<m_oInfo.m_oHitBack.Count; i++) {
			HitBack hit_back = m_oInfo.m_oHitBack[i];
			SkillHitBackMessage hit_back_message = new SkillHitBackMessage(m_oInfo.m_dwCasterID, hit_back.m_dwTargetID, hit_back.m_oDestination, hit_back.m_fDuration);
			oGameCore.MessageDispatcher.PostMessage(hit_back_message);
		}

		for(int i=0; i<m_oInfo.m_oHitFly.Count; i++) {
			HitFly hit_fly = m_oInfo.m_oHitFly[i];
			SkillHitFlyMessage hit_fly_message = new SkillHitFlyMessage(m_oInfo.m_dwCasterID, hit_fly.m_dwTargetID, hit_fly.m_oDestination, hit_fly.m_fMoveDuration, hit_fly.m_fTotalDuration);
			oGameCore.MessageDispatcher.PostMessage(hit_fly_message);
		}

		for(int i=0; i<m_oInfo.m_oCharge.Count; i++) {
			SkillCharge skill_charge = m_oInfo.m_oCharge[i];
			// The third argument is always the literal 0 here, whatever the charge entry contains.
			SkillChargeMessage charge_message = new SkillChargeMessage(m_oInfo.m_dwCasterID, skill_charge.m_dwTargetID, 0, skill_charge.m_bCheckBBox, skill_charge.m_fSpeedOrTime, skill_charge.m_eType, skill_charge.m_fMaxTime);
			oGameCore.MessageDispatcher.PostMessage(charge_message);
		}

		for(int i=0; i<m_oInfo.m_oDown.Count; i++) {
			SkillDown skill_down = m_oInfo.m_oDown[i];
			SkillDownMessage down_message = new SkillDownMessage(m_oInfo.m_dwCasterID, skill_down.m_dwTargetID, skill_down.m_fDuration);
			oGameCore.MessageDispatcher.PostMessage(down_message);
		}

		for(int i=0; i<m_oInfo.m_oFloat.Count; i++) {
			SkillFloat skill_float = m_oInfo.m_oFloat[i];
			SkillFloatMessage float_message = new SkillFloatMessage(m_oInfo.m_dwCasterID, skill_float.m_dwTargetID, skill_float.m_fDuration);
			oGameCore.MessageDispatcher.PostMessage(float_message);
		}

		for(int i=0; i<m_oInfo.m_oForward.Count; i++) {
			SkillForward forward = m_oInfo.m_oForward[i];
			// Forward moves only the caster, so no target ID is involved; the destination,
			// duration and pass-through flag come from the entry.
			SkillForwardMessage forward_message = new SkillForwardMessage(m_oInfo.m_dwCasterID, forward.m_oDestination, forward.m_fDuration, forward.m_bForwardThrough);
			oGameCore.MessageDispatcher.PostMessage(forward_message);
		}

		for(int i=0; i<m_oInfo.m_oFlyingBody.Count; i++) {
			uint flying_body_id = m_oInfo.m_oFlyingBody[i];
			FlyingBodyMessage flying_body_message = new FlyingBodyMessage(m_oInfo.m_dwCasterID, flying_body_id);
			oGameCore.MessageDispatcher.PostMessage(flying_body_message);
		}

		// Looked up through Scene rather than UnitFactory, the source the other handlers use.
		CUnit caster = oGameCore.Scene.GetUnit(m_oInfo.m_dwCasterID);
		if(caster != null) {
			HitComboRecorder recorder = caster.GetComponent(EUnitComponentType.HitComboRecorder) as HitComboRecorder;
			if(recorder != null) {
				// Each value is applied in sequence. For example, the list [3, 5] calls
				// SetCombo(3) and then SetCombo(5). If the caster or its recorder is missing,
				// every combo value is skipped.
				for(int i=0; i<m_oInfo.m_oHitCombo.Count; i++) {
					recorder.SetCombo(m_oInfo.m_oHitCombo[i]);
				}
			}
		}

		for(int i=0; i<m_oInfo.m_oMessage.Count; i++) {
			// This is the whole message list; each iteration indexes it with i.
			var message = m_oInfo.m_oMessage;
			CUnit unit = oGameCore.Scene.GetUnit(message[i].m_dwUnitID);
			// A text is shown only when its unit is in the scene and has a UnitAiMgr; otherwise it
			// is skipped.
			if(unit != null && unit.UnitAiMgr != null) {
				unit.UnitAiMgr.PlayTextOnScreen(message[i].m_strMessage);
			}
		}

	}
}
/// <summary>
/// Standalone heal notification, independent of any cast section. It produces the same
/// SkillHealMessage as a heal entry inside CastSkillInfo.
/// </summary>
public class PtcG2CNtf_HealUnit : CProtocol
{
	public const uint PROTOCOL_TYPE = 556;
	public uint m_dwHealerID;
	public uint m_dwPatientID;
	public int m_nPresentID;
	public int m_nValue;

	public PtcG2CNtf_HealUnit() : base(PROTOCOL_TYPE)
	{
		m_dwHealerID = 0;
		m_dwPatientID = 0;
		m_nPresentID = 0;
		m_nValue = 0;

	}

	public override void Clear()
	{
		m_dwHealerID = 0;
		m_dwPatientID = 0;
		m_nPresentID = 0;
		m_nValue = 0;

	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_HealUnit();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_dwHealerID );
oct.Marshal( m_dwPatientID );
oct.Marshal( m_nPresentID );
oct.Marshal( m_nValue );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_dwHealerID);
oct.UnMarshal(ref m_dwPatientID);
oct.UnMarshal(ref m_nPresentID);
oct.UnMarshal(ref m_nValue);
return os;
}
	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore oGameCore = (GameCore.CCore) pNetworkCallBack;

		// Same argument order as the cast-section heal: value before present ID, which differs
		// from the field and wire order here.
		SkillHealMessage heal_message = new SkillHealMessage(m_dwHealerID, m_dwPatientID, m_nValue, m_nPresentID);
		oGameCore.MessageDispatcher.PostMessage(heal_message);
	}
}
/// <summary>
/// Replaces one skill ID with another on a unit's LearnedSkill component.
/// </summary>
public class PtcG2CNtf_MapSkill : CProtocol
{
	public const uint PROTOCOL_TYPE = 640;
	public uint m_dwUnitID;
	public ushort m_wOldSkillID;
	public ushort m_wNewSkillID;

	public PtcG2CNtf_MapSkill() : base(PROTOCOL_TYPE)
	{
		m_dwUnitID = 0;
		m_wOldSkillID = 0;
		m_wNewSkillID = 0;

	}

	public override void Clear()
	{
		m_dwUnitID = 0;
		m_wOldSkillID = 0;
		m_wNewSkillID = 0;

	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_MapSkill();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_dwUnitID );
oct.Marshal( m_wOldSkillID );
oct.Marshal( m_wNewSkillID );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_dwUnitID);
oct.UnMarshal(ref m_wOldSkillID);
oct.UnMarshal(ref m_wNewSkillID);
return os;
}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore oGameCore = (GameCore.CCore) pNetworkCallBack;

		GameCore.CUnit unit = oGameCore.UnitFactory.GetUnit(m_dwUnitID);
		if(unit != null) {
			// As in the other handlers, a unit without LearnedSkill is skipped.
			ILearnedSkill learned_skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
			if(learned_skill != null) {
				// The old and new skill IDs are passed exactly as received; the component decides
				// what mapping means.
				learned_skill.MapSkill(m_wOldSkillID, m_wNewSkillID);
			}
		}

	}
}
/// <summary>
/// Sets the scale of a unit's BoundingBox component.
/// </summary>
public class PtcG2CNtf_ScaleUnit : CProtocol
{
	public const uint PROTOCOL_TYPE = 642;
	public uint m_dwUnitID;
	public float m_fScale;

	public PtcG2CNtf_ScaleUnit() : base(PROTOCOL_TYPE)
	{
		m_dwUnitID = 0;
		m_fScale = 0;

	}

	public override void Clear()
	{
		m_dwUnitID = 0;
		m_fScale = 0;

	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_ScaleUnit();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_dwUnitID );
oct.Marshal( m_fScale );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_dwUnitID);
oct.UnMarshal(ref m_fScale);
return os;
}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore oGameCore = (GameCore.CCore) pNetworkCallBack;

		GameCore.CUnit unit = oGameCore.UnitFactory.GetUnit(m_dwUnitID);
		if(unit != null) {
			BoundingBox bbox = unit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;
			if(bbox != null) {
				// Assigned as received, so a notification left at its default state sets the scale
				// to 0.
				bbox.Scale = m_fScale;
			}
		}
	}
}
/// <summary>
/// Reports an SP change for a unit, applied to its LearnedSkill component.
/// </summary>
public class PtcG2CNtf_SpChanged : CProtocol
{
	public const uint PROTOCOL_TYPE = 520;
	public uint m_dwUnitID;
	public uint m_dwChangedValue;

	public PtcG2CNtf_SpChanged() : base(PROTOCOL_TYPE)
	{
		m_dwUnitID = 0;
		m_dwChangedValue = 0;

	}

	public override void Clear()
	{
		m_dwUnitID = 0;
		m_dwChangedValue = 0;

	}

	public override bool IsCanCache()
	{
		return true;
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_SpChanged();
	}

	public override CData Clone()
	{
		COctetsStream os = new COctetsStream();
		CData obj = CreateData();
		os.Marshal(this);
		os.UnMarshal(obj);
		return obj;
	}

public override IOctetsStream Marshal( IOctetsStream os )
{
COctetsStream oct = ( COctetsStream )os;
oct.Marshal( m_dwUnitID );
oct.Marshal( m_dwChangedValue );
return os;
}
public override IOctetsStream UnMarshal(IOctetsStream os)
{
COctetsStream oct = (COctetsStream) os;
oct.UnMarshal(ref m_dwUnitID);
oct.UnMarshal(ref m_dwChangedValue);
return os;
}

	public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		GameCore.CCore oGameCore = (GameCore.CCore) pNetworkCallBack;

		GameCore.CUnit unit = oGameCore.UnitFactory.GetUnit(m_dwUnitID);
		if(unit != null) {
			ILearnedSkill learned_skill = unit.GetComponent(EUnitComponentType.LearnedSkill) as ILearnedSkill;
			if(learned_skill != null) {
				// The value is unsigned and passed straight to AddSP, so this message carries no
				// sign of its own.
				learned_skill.AddSP(m_dwChangedValue);
			}
		}
	}
}

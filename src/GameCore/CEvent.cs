/*
 * Defines the event objects that CEventProcessor queues and later dispatches, plus two room-scene
 * messages that derive from Message instead. Every CEvent carries a fixed event type, a delay that
 * PostEvent adds to the current frame begin time, and an optional unit. A non-null unit with a
 * handler receives the event; otherwise the core does. Subclasses add payload fields, most of them
 * set through properties after construction, so creators must fill them before posting. The skill,
 * attribute, death and hurt event classes are marked Obsolete with the error flag, so any code
 * that still references them fails to compile.
 */
using UnityEngine;
using core.message;
using core.skill;
namespace GameCore
{
    public class CEvent
    {
        /// <summary>
        /// Has no setter and is fixed by each subclass constructor; CEventProcessor checks it only
        /// to keep EVENT_UNIT_LEAVE away from unit handlers.
        /// </summary>
        protected EEventType m_nEventType;
        /// <summary>
        /// Relative delay in the units of CCore.FrameBeginTime, read once by PostEvent: with a
        /// frame begin of 5000 and a delay of 1, the event is keyed at 5001. Changing it after
        /// posting has no effect on when the event fires.
        /// </summary>
        protected uint m_dwDuelTime;

        /// <summary>
        /// Decides routing and cleanup: a null unit sends the event to CCore.HandleEvent, and
        /// ClearUnitEvent drops every queued event whose unit is non-null.
        /// </summary>
        protected CUnit m_poEntity;

        /// <summary>
        /// Each subclass passes its own constant EEventType here, so an event's type is decided by
        /// its class.
        /// </summary>
        public CEvent(EEventType nEventType, uint dwDuelTime, CUnit poEntity)
        {
            m_nEventType = nEventType;
            m_dwDuelTime = dwDuelTime;
            m_poEntity = poEntity;
        }

        public EEventType EventType
        {
            get
            {
                return m_nEventType;
            }
        }

        public uint DuelTime
        {
            get
            {
                return m_dwDuelTime;
            }
            set
            {
                m_dwDuelTime = value;
            }
        }

        public CUnit Entity
        {
            get
            {
                return m_poEntity;
            }
            set
            {
                m_poEntity = value;
            }
        }
    }

    /// <summary>
    /// Move order for one unit, queued as EVENT_MOVETO. Only the delay and unit come from the
    /// constructor, so state, speed, positions and flags must be set through the properties;
    /// otherwise they stay at stand state, zero and false.
    /// </summary>
    public class CMoveToEvent : CEvent
    {
        protected EMoveState m_nMoveState = EMoveState.MOVE_STATE_STAND;
        protected float m_dwSpeed;
        /// <summary>
        /// The position fields start as fresh instances so ToString can read the destination
        /// coordinates even if DstPos is never set; assigning null to DstPos makes ToString throw.
        /// </summary>
        protected FloatVector3 m_oSrcPos = new FloatVector3();
        protected FloatVector3 m_oDstPos = new FloatVector3();
        protected uint m_dwMoveID;
        protected float m_fFaceTo;
        protected bool m_bChangeAngle;
        protected float m_fRunTime;
        protected float m_fActionTime;
        protected bool m_bNoCrash;
        protected bool m_bForce;
        
        public CMoveToEvent(uint dwDuelTime, CUnit poEntity)
            : base(EEventType.EVENT_MOVETO, dwDuelTime, poEntity)
        {
        }

        /// <summary>
        /// The log text covers only the X and Z of the destination, plus state, speed, move id and
        /// facing; source position, timing values and flags are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("CMoveToEvent [MoveState {0}, Speed {1}, DstPos ({2}, {3}), MoveID {4}, FaceTo {5}]"
                                , m_nMoveState, m_dwSpeed, m_oDstPos.m_fX, m_oDstPos.m_fZ, m_dwMoveID, m_fFaceTo);
        }

        public EMoveState MoveState
        {
            get
            {
                return m_nMoveState;
            }
            set
            {
                m_nMoveState = value;
            }
        }

        public float Speed
        {
            get
            {
                return m_dwSpeed;
            }
            set
            {
                m_dwSpeed = value;
            }
        }

        public FloatVector3 SrcPos
        {
            get
            {
                return m_oSrcPos;
            }
            set
            {
                m_oSrcPos = value;
            }
        }

        public FloatVector3 DstPos
        {
            get
            {
                return m_oDstPos;
            }
            set
            {
                m_oDstPos = value;
            }
        }

        public uint MoveID
        {
            get
            {
                return m_dwMoveID;
            }
            set
            {
                m_dwMoveID = value;
            }
        }

        public float FaceTo
        {
            get
            {
                return m_fFaceTo;
            }
            set
            {
                m_fFaceTo = value;
            }
        }

        public bool ChangeAngle
        {
            get
            {
                return m_bChangeAngle;
            }
            set
            {
                m_bChangeAngle = value;
            }
        }

        public float RunTime
        {
            get
            {
                return m_fRunTime;
            }
            set
            {
                m_fRunTime = value;
            }
        }
        public float ActionTime
        {
            get
            {
                return m_fActionTime;
            }
            set
            {
                m_fActionTime = value;
            }
        }

        public bool NoCrash
        {
            get
            {
                return m_bNoCrash;
            }
            set
            {

                m_bNoCrash = value;
            }

        }
        public bool ForceR
        {
            get
            {
                return m_bForce;
            }
            set
            {
                m_bForce = value;
            }
        }

    }

    /// <summary>
    /// Start-of-movement notice queued as EVENT_START_MOVE. Like CMoveToEvent, it takes only delay
    /// and unit in the constructor, its state defaults to MOVE_STATE_STAND and both positions start
    /// as fresh instances.
    /// </summary>
    public class CStartMoveEvent : CEvent
    {
        protected bool m_bCloseBound;
        protected float m_fAngle;
        protected EMoveState m_nMoveState = EMoveState.MOVE_STATE_STAND;
        protected FloatVector3 m_oDstPos = new FloatVector3();
        protected FloatVector3 m_oStartPos = new FloatVector3();
        protected bool m_bNoCrash;

        public CStartMoveEvent(uint dwDuelTime, CUnit poEntity)
            : base(EEventType.EVENT_START_MOVE, dwDuelTime, poEntity)
        {
        }

        /// <summary>
        /// Prints CloseBound under the label crossnpc and leaves StartPos and NoCrash out of the
        /// text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("CStartMoveEvent [MoveState {0}, DstPos ({1}, {2}) crossnpc {3} angle {4}]"
                                , m_nMoveState, m_oDstPos.m_fX, m_oDstPos.m_fZ, m_bCloseBound, m_fAngle);
        }
        
        public EMoveState MoveState
        {
            get
            {
                return m_nMoveState;
            }
            set
            {
                m_nMoveState = value;
            }
        }

        public FloatVector3 StartPos
        {
            get
            {
                return m_oStartPos;
            }
            set
            {
                m_oStartPos = value;
            }
        }

        public FloatVector3 DstPos
        {
            get
            {
                return m_oDstPos;
            }
            set
            {
                m_oDstPos = value;
            }
        }

        public bool CloseBound
        {
            get
            {
                return m_bCloseBound;
            }
            set
            {
                m_bCloseBound = value;
            }
        }

        public float Angle
        {
            get
            {
                return m_fAngle;
            }
            set
            {
                m_fAngle = value;
            }
        }

        public bool NoCrash
        {
            get
            {
                return m_bNoCrash;
            }
            set
            {
                m_bNoCrash = value;
            }
        }
    }

    /// <summary>
    /// Door state change queued as EVENT_DOOR_CHANGE. The constructor sets only LandScape and
    /// Portrait, so position, angle, closed flag and door id remain 0 or false until assigned.
    /// </summary>
    public class CDoorChangeEvent : CEvent
    {
        private float m_fX;
        private float m_fY;
        private float m_fLandScape;
        private float m_fPortrait;
        private float m_fAngle;
        private bool m_bIsClose;
        private uint m_dwDoorID;
        
        public CDoorChangeEvent(uint dwDuelTime, CUnit poEntity, float land, float port)
            : base(EEventType.EVENT_DOOR_CHANGE, dwDuelTime, poEntity)
        {
            m_fLandScape = land;
            m_fPortrait = port;
        }

        public float LandScape
        {
            get
            {
                return m_fLandScape;
            }
            set
            {
                m_fLandScape = value;
            }
        }

        public float Portrait
        {
            get
            {
                return m_fPortrait;
            }
            set
            {
                m_fPortrait = value;
            }
        }

        public float X
        {
            get
            {
                return m_fX;
            }
            set
            {
                m_fX = value;
            }
        }

        public float Y
        {
            get
            {
                return m_fY;
            }
            set
            {
                m_fY = value;
            }
        }

        public float Angle
        {
            get
            {
                return m_fAngle;
            }
            set
            {
                m_fAngle = value;
            }
        }

        public bool IsClose
        {
            get
            {
                return m_bIsClose;
            }
            set
            {
                m_bIsClose = value;
            }
        }

        public uint DoorID
        {
            get
            {
                return m_dwDoorID;
            }
            set
            {
                m_dwDoorID = value;
            }
        }

    }


    /// <summary>
    /// Built with a fixed delay of 1, so a unit-creation event posted in one frame fires at the
    /// first Update whose frame begin time is later than the posting frame's.
    /// </summary>
    public class CNewUnitEvent : CEvent
    {
        public CNewUnitEvent(CUnit poEntity) : base(EEventType.EVENT_NEW_UNIT, 1, poEntity)
        {
        }
    }

    /// <summary>
    /// Also delayed by 1. CEventProcessor always hands EVENT_UNIT_LEAVE to CCore.HandleEvent, even
    /// when the unit has its own handler.
    /// </summary>
    public class CUnitLeaveEvent : CEvent
    {
        /// <summary>
        /// Public fields read directly by the handler of the event; -1 is the animation id used
        /// when none is passed.
        /// </summary>
        public int m_nAniID = -1;
        public bool m_bDisappearSoon;

        public CUnitLeaveEvent(CUnit poEntity, int aniID = -1, bool disappearSoon = false) : base(EEventType.EVENT_UNIT_LEAVE, 1, poEntity)
        {
            m_nAniID = aniID;
            m_bDisappearSoon = disappearSoon;
        }
    }

    /// <summary>
    /// Obsolete with error set to true, so any reference to this type is a compile error; the
    /// attribute message names SkillBeginMessage as the replacement. The same holds for the other
    /// Obsolete event classes below, each naming its own message type.
    /// </summary>
    [System.Obsolete("请使用SkillBeginMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
    public class CCastSkillEvent : CEvent
    {
        /// <summary>
        /// Caster duplicates Entity; both are set from poEntity.
        /// </summary>
        public CCastSkillEvent(CUnit poEntity, Skill skill, ushort level) : base(EEventType.EVENT_CAST_SKILL, 1, poEntity)
        {
            this.Caster = poEntity;
            this.Skill = skill;
            this.Level = level;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public ushort Level { get; private set; }
    }

    [System.Obsolete("请使用SkillEndMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
    public class CCastSkillEndEvent : CEvent
    {
        public CCastSkillEndEvent(CUnit poEntity, Skill skill, ushort level) : base(EEventType.EVENT_CAST_SKILL_END, 1, poEntity)
        {
            this.Caster = poEntity;
            this.Skill = skill;
            this.Level = level;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public ushort Level { get; private set; }
    }

    [System.Obsolete("请使用SkillHitMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
    public class CSkillHitEvent : CEvent
    {
        /// <summary>
        /// Entity is set to the caster, not the target, so a queued hit would be routed to the
        /// caster's handler.
        /// </summary>
        public CSkillHitEvent(CUnit poCaster, CUnit poTarget, Skill skill, ushort level, int damage, int presentID) : base(EEventType.EVENT_SKILL_HIT, 1, poCaster)
        {
            this.Caster = poCaster;
            this.Target = poTarget;
            this.Skill = skill;
            this.Level = level;
            this.Damage = damage;
            this.PresentID = presentID;
        }

        public CUnit Caster { get; private set; }
        public CUnit Target { get; private set; }
        public Skill Skill { get; private set; }
        public ushort Level { get; private set; }
        public int Damage { get; private set; }
        public int PresentID { get; private set; }
    }

    [System.Obsolete("请使用AttributeChangedMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.unit.UnitMessage", true)]
    public class CAttributeChangedEvent : CEvent
    {
        public CAttributeChangedEvent(CUnit unit, EAttribute attribute, int oldValue, int newValue) : base(EEventType.EVENT_ATTRIBUTE_CHANGED, 1, unit)
        {
            this.Unit = unit;
            this.Attribute = attribute;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public CUnit Unit { get; private set; }
        public EAttribute Attribute { get; private set; }
        public int OldValue { get; private set; }
        public int NewValue { get; private set; }
    }

    [System.Obsolete("请使用UnitDiedMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.unit.UnitMessage", true)]
    public class CUnitDiedEvent : CEvent
    {
        public CUnitDiedEvent(CUnit entity) : base(EEventType.EVENT_UNIT_DIED, 1, entity) { }
    }

    [System.Obsolete("请使用ScaleSkillTimeMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
    public class CScaleSkillTimeEvent : CEvent
    {
        public CScaleSkillTimeEvent(CUnit caster, Skill skill, float coef, uint duration) : base(EEventType.EVENT_SCALE_SKILL_TIME, 1, caster)
        {
            this.Caster = caster;
            this.Skill = skill;
            this.Coef = coef;
            this.Duration = duration;
        }

        public CUnit Caster { get; private set; }
        public Skill Skill { get; private set; }
        public float Coef { get; private set; }
        public uint Duration { get; private set; }
    }

    [System.Obsolete("请使用SkillHurtMessage代替，参考core.message.Message/core.message.Dispatcher/Core.MessageDispatcher/core.skill.SkillMessage", true)]
    public class CSkillHurtEvent : CEvent
    {
        /// <summary>
        /// Here Entity is the target, unlike the hit event, which uses the caster.
        /// </summary>
        public CSkillHurtEvent(CUnit target) : base(EEventType.EVENT_SKILL_HURT, 1, target) { }
    }

    /// <summary>
    /// Derives from Message rather than CEvent, so CEventProcessor does not queue it. The
    /// constructor copies x and y into the message's own point instead of keeping oLastPos, so
    /// later changes to the caller's point do not alter the message.
    /// </summary>
    public class CFinishRoomSceneGroupMessage : Message
    {
        public CFinishRoomSceneGroupMessage(int nTotalFinishGroupCount, CGeometry2D.CPoint oLastPos) : base(MessageType.FinishRoomSceneGroup)
        {
            m_nTotalFinishGroupCount = nTotalFinishGroupCount;
            m_oLastDeadPos.x = oLastPos.x;
            m_oLastDeadPos.y = oLastPos.y;
        }

        public int m_nTotalFinishGroupCount;
        public CGeometry2D.CPoint m_oLastDeadPos = new CGeometry2D.CPoint();
    }

    public class CFinishRoomSceneRegionMessage : Message
    {
        /// <summary>
        /// Copies the last position the same way as the group message, and adds the region id and
        /// whether this region is the last one.
        /// </summary>
        public CFinishRoomSceneRegionMessage(int nRegionID, CGeometry2D.CPoint oLastPos, bool isLast) : base(MessageType.FinishRoomSceneRegion)
        {
            m_nRegionID = nRegionID;
            m_oLastDeadPos.x = oLastPos.x;
            m_oLastDeadPos.y = oLastPos.y;
            m_bIsLastRegion = isLast;
        }

        public int m_nRegionID;
        public bool m_bIsLastRegion;
        public CGeometry2D.CPoint m_oLastDeadPos = new CGeometry2D.CPoint();
    }

    public class CChatMsgComingEvent : CEvent
    {
        /// <summary>
        /// Passes a null unit, so CEventProcessor always routes chat events to CCore.HandleEvent;
        /// the delay of 1 defers delivery to a later frame.
        /// </summary>
        public CChatMsgComingEvent(EChatChannel channel, core.chat.ChatMessage message) : base(EEventType.EVENT_CHAT_MSG_COMING, 1, null)
        {
            this.Channel = channel;
            this.Message = message;
        }

        public EChatChannel Channel { get; private set; }

        public core.chat.ChatMessage Message { get; private set; }
    }
}

/*
 * Captures a unit's movement state: current and target positions as FloatVector3, speed, movement
 * state, facing and two flags. Nested vectors and the enum use the COctetsStream overloads while
 * plain scalars go through the interface, and both directions follow one field order, which
 * Clone's stream round trip depends on.
 */
using OBBENOR;
using GameCore;

public class PositionInfo : OBBENOR.CData
{
    public PositionInfo() : base()
    {
        m_oPos = new FloatVector3();
        m_oTarget = new FloatVector3();
        m_fSpeed = 0;
        // New and cleared instances start in MOVE_STATE_WALK rather than a zero state.
        m_eMoveState = EMoveState.MOVE_STATE_WALK;
        m_fFaceTo = 0;
        m_bIsNerverRotate = false;
        m_bIsServerUnit = false;
    }
    public override void Clear()
    {
        // The vectors are cleared in place, so code holding m_oPos or m_oTarget keeps the same
        // objects.
        m_oPos.Clear();
        m_oTarget.Clear();
        m_fSpeed = 0;
        m_eMoveState = EMoveState.MOVE_STATE_WALK;
        m_fFaceTo = 0;
        m_bIsNerverRotate = false;
        m_bIsServerUnit = false;
    }
    public override CData CreateData()
    {
        return new PositionInfo();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        s.Marshal(m_oPos);
        s.Marshal(m_oTarget);
        os.Marshal(m_fSpeed);
        s.Marshal(m_eMoveState);
        os.Marshal(m_fFaceTo);
        os.Marshal(m_bIsNerverRotate);
        os.Marshal(m_bIsServerUnit);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        s.UnMarshal(m_oPos);
        s.UnMarshal(m_oTarget);
        os.UnMarshal(ref m_fSpeed);
        // The enum is read by ref through COctetsStream, writing straight into the field.
        s.UnMarshal(ref m_eMoveState);
        os.UnMarshal(ref m_fFaceTo);
        os.UnMarshal(ref m_bIsNerverRotate);
        os.UnMarshal(ref m_bIsServerUnit);
        return os;
    }
    public FloatVector3 m_oPos;  //当前位置
    public FloatVector3 m_oTarget;  //目标位置
    public float m_fSpeed;  //速度
    public EMoveState m_eMoveState;  //移动状态
    public float m_fFaceTo;  //面朝向
    public bool m_bIsNerverRotate;  //台阶
    public bool m_bIsServerUnit;  //是否是服务端的单位类型
}

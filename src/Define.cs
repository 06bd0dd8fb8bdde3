/// <summary>
/// ������Ϣ
/// </summary>
public enum EAttribute
{
    /// <summary>
    /// Only ATTR_LEVEL is given an explicit value, 0, and each later member takes the previous
    /// value plus one, so every number here depends on position. The Description text is metadata
    /// that is reachable only through reflection on the enum field. Converting a member to int or
    /// string does not produce it.
    /// </summary>
    [System.ComponentModel.Description("�ȼ�")]
    ATTR_LEVEL = 0,                                // �ȼ�

    /// <summary>
    /// ATTR_MAX_HP is 1. The two members after it, ADDITIONAL and PERCENT, hold 2 and 3. The three
    /// keep consecutive values only while nothing is inserted between them.
    /// </summary>
    [System.ComponentModel.Description("������Ѫ")]
    ATTR_MAX_HP,                                   // ������Ѫ

    [System.ComponentModel.Description("������Ѫ����ֵ")]
    ATTR_ADDITIONAL_MAX_HP,                        // ������Ѫ����ֵ

    [System.ComponentModel.Description("������Ѫ�ӳ�(���ֱ�)")]
    ATTR_MAX_HP_PERCENT,                        // ������Ѫ�ӳ�(���ֱ�)

    /// <summary>
    /// ATTR_HP is 4. It does not sit next to ATTR_MAX_HP, because the ADDITIONAL and PERCENT
    /// members occupy 2 and 3.
    /// </summary>
    [System.ComponentModel.Description("��ǰ��Ѫ")]
    ATTR_HP,                                       // ��ǰ��Ѫ

    /// <summary>
    /// ATTR_PHYSICS_ATTACK is 5 and starts a base, ADDITIONAL, PERCENT group covering 5 to 7. The
    /// magical attack group covers 8 to 10.
    /// </summary>
    [System.ComponentModel.Description("�\u2E66����")]
    ATTR_PHYSICS_ATTACK,                           // �\u2E66����

    [System.ComponentModel.Description("�\u2E66��������ֵ")]
    ATTR_ADDITIONAL_PHYSICS_ATTACK,                // �\u2E66��������ֵ

    [System.ComponentModel.Description("�\u2E66�����ӳ�(���ֱ�)")]
    ATTR_PHYSICS_ATTACK_PERCENT,                // �\u2E66�����ӳ�(���ֱ�)

    [System.ComponentModel.Description("�ڹ�����")]
    ATTR_MAGICAL_ATTACK,                           // �ڹ�����

    [System.ComponentModel.Description("�ڹ���������ֵ")]
    ATTR_ADDITIONAL_MAGICAL_ATTACK,                // �ڹ���������ֵ

    [System.ComponentModel.Description("�ڹ������ӳ�(���ֱ�)")]
    ATTR_MAGICAL_ATTACK_PERCENT,                // �ڹ������ӳ�(���ֱ�)

    /// <summary>
    /// The defence groups repeat the attack layout. Physics defence covers 11 to 13 and magical
    /// defence covers 14 to 16.
    /// </summary>
    [System.ComponentModel.Description("�\u2E66����")]
    ATTR_PHYSICS_DEFENCE,                          // �\u2E66����

    [System.ComponentModel.Description("�\u2E66��������ֵ")]
    ATTR_ADDITIONAL_PHYSICS_DEFENCE,                // �\u2E66��������ֵ

    [System.ComponentModel.Description("�\u2E66�����ӳ�(���ֱ�)")]
    ATTR_PHYSICS_DEFENCE_PERCENT,                // �\u2E66�����ӳ�(���ֱ�)

    [System.ComponentModel.Description("�ڹ�����")]
    ATTR_MAGICAL_DEFENCE,                          // �ڹ�����

    [System.ComponentModel.Description("�ڹ���������ֵ")]
    ATTR_ADDITIONAL_MAGICAL_DEFENCE,                // �ڹ���������ֵ

    [System.ComponentModel.Description("�ڹ������ӳ�(���ֱ�)")]
    ATTR_MAGICAL_DEFENCE_PERCENT,                // �ڹ������ӳ�(���ֱ�)

    /// <summary>
    /// ATTR_MAX_TOLERANCE is 17 and ATTR_TOLERANCE is 18. Unlike MAX_HP and HP, this maximum and
    /// current pair are adjacent.
    /// </summary>
    [System.ComponentModel.Description("��������ֵ")]
    ATTR_MAX_TOLERANCE,                         // ������վ���ֵ

    [System.ComponentModel.Description("����ֵ")]
    ATTR_TOLERANCE,                             // ����ֵ

    [System.ComponentModel.Description("��������(���ֱ�)")]
    ATTR_MORTAL_RATE,                             // ��������ϵ��(���ֱ�)

    [System.ComponentModel.Description("�����ֿ�(���ֱ�)")]
    ATTR_MORTAL_RESIST_RATE,                      // �����ֿ�ϵ��(���ֱ�)

    [System.ComponentModel.Description("���˼���(���ֱ�)")]
    ATTR_MORTAL_AMPLIFY,                            // ���˼���

    [System.ComponentModel.Description("���˼���(���ֱ�)")]
    ATTR_MORTAL_REDUCTION,                            // ���˼���

    [System.ComponentModel.Description("���ܸ���(���ֱ�)")]
    ATTR_DASH_RATE,                             // ��������ϵ��(���ֱ�)

    [System.ComponentModel.Description("���ܼ���(���ֱ�)")]
    ATTR_DASH_REDUCTION,                          // ���ܼ���(���ֱ�)

    [System.ComponentModel.Description("�˺�����(���ֱ�)")]
    ATTR_DAMAGE_RESIST,                      // �˺���ֿ�ϵ��(���ֱ�)

    [System.ComponentModel.Description("�˺���\u0378(���ֱ�)")]
    ATTR_DAMAGE_STRIKE,                       // �˺���೤(���ֱ�)

    /// <summary>
    /// ATTR_SP is 27. It has no MAX, ADDITIONAL or PERCENT companion in this enum.
    /// </summary>
    [System.ComponentModel.Description("��ǰSP")]
    ATTR_SP,                                             // ��ǰSP

    [System.ComponentModel.Description("���Ƽӳ�")]
    ATTR_HEAL,                               // ���Ƽӳɰٷֱ�

    [System.ComponentModel.Description("���ܼ��ٶ�")]
    ATTR_SKILL_ACCELERATION,                 // ���ܼ��ٶ�

    [System.ComponentModel.Description("�˺�ϵ��")]
    ATTR_DAMAGE_COEF,                      // �˺�ϵ��

    [System.ComponentModel.Description("�����ٶ�")]
    ATTR_WALK_SPEED,                        // �����ٶ�

    [System.ComponentModel.Description("�ܲ��ٶ�")]
    ATTR_RUN_SPEED,                          // �ܲ��ٶ�

    [System.ComponentModel.Description("�����ٶ�")]
    ATTR_ROLL_SPEED,                        // �����ٶ�

    [System.ComponentModel.Description("������ȴ")]
    ATTR_ROLL_COOL_DOWN,                    // ������ȴʱ��

    [System.ComponentModel.Description("�����Ƽӳ�")]
    ATTR_BE_HEALED,                         // �����Ƽӳ�

    [System.ComponentModel.Description("����ֵ����ϵ��")]
    ATTR_TOLERANCE_REDUCTION_COEF,          // ����ֵ����ϵ��

    /// <summary>
    /// ATTR_SKILL_FORWARD_COEF is 37. It is the last member that carries a Description attribute
    /// before ATTR_END.
    /// </summary>
    [System.ComponentModel.Description("����ǰ��ϵ��")]
    ATTR_SKILL_FORWARD_COEF,                // ����ǰ��ϵ��

    // Attributes named only by the limits in AttributeProperty and the growth skip list in
    // Attributes; added before ATTR_END so every value above keeps its number.
    ATTR_STAR_LEVEL,
    /// <summary>
    /// These members have no Description attribute. A reflection lookup of DescriptionAttribute on
    /// them finds nothing. ATTR_TEAM is 39.
    /// </summary>
    ATTR_TEAM,
    ATTR_MOVE_SPEED,
    ATTR_EXP,
    ATTR_MONEY,
    ATTR_FRIENDSHIP_POINT,
    ATTR_ROLL_COUNT,
    /// <summary>
    /// ATTR_CONSUME_POWER_RATIO is 45, the highest real attribute value.
    /// </summary>
    ATTR_CONSUME_POWER_RATIO,

    /// <summary>
    /// This is a sentinel and must stay last. Members count up by one from 0, so its value equals
    /// the number of real attributes, here 46. A new attribute belongs above it. Inserting one
    /// anywhere shifts the integer value of every later member.
    /// </summary>
    [System.ComponentModel.Description("���ﵥ�����е�����")]
    ATTR_END,
};

/// <summary>
/// ս����ϵ
/// </summary>
public enum EBattleRelation
{
    /// <summary>
    /// The enum is not marked [Flags] and its values are 0 to 2. An unassigned field of this type,
    /// whose default is 0, therefore reads as BATTLE_RELATION_NEUTRAL.
    /// </summary>
    [System.ComponentModel.Description("ս����ϵ����")]
    BATTLE_RELATION_NEUTRAL = 0,        // ����
    [System.ComponentModel.Description("ս����ϵ�Ѻ�")]
    BATTLE_RELATION_AMICABLE,           // �Ѻ�
    [System.ComponentModel.Description("ս����ϵ�ж�")]
    BATTLE_RELATION_OPPOSITE,           // �ж�
};

/// <summary>
/// �ؿ�����
/// </summary>
public enum ECampaignMissionType
{
    /// <summary>
    /// ECMT_INVALID holds 0, so the default value of an unset ECampaignMissionType is the invalid
    /// entry rather than a real mission type. Real types run from 1 to 4.
    /// </summary>
    [System.ComponentModel.Description("��Ч")]
    ECMT_INVALID = 0,           // ��Ч
    [System.ComponentModel.Description("С�ؿ�")]
    ECMT_MINOR,                 // С�ؿ�
    [System.ComponentModel.Description("���ؿ�")]
    ECMT_MAJOR,                 // ���ؿ�
    [System.ComponentModel.Description("BOSS�ؿ�")]
    ECMT_BOSS,                  // BOSS�ؿ�
    /// <summary>
    /// ECMT_BEGIN_MAP is 4 and comes after ECMT_BOSS. Any ordering comparison on these values would
    /// place it highest.
    /// </summary>
    [System.ComponentModel.Description("���ִ�")]
    ECMT_BEGIN_MAP,             // ���ִ�
};

/// <summary>
/// ����Ƶ��
/// </summary>
public enum EChatChannel
{
    /// <summary>
    /// CC_WORLD is 0, so an unset EChatChannel field defaults to it.
    /// </summary>
    [System.ComponentModel.Description("����Ƶ��")]
    CC_WORLD = 0,                   // ����Ƶ��
    [System.ComponentModel.Description("����Ƶ��")]
    CC_GUILD,                       // ����Ƶ��
    /// <summary>
    /// The values are sequential, not bit flags, so OR-ing channels yields another channel. For
    /// example, CC_GUILD | CC_PRIVATE is 1 | 2, which equals 3, the value of CC_SYSTEM.
    /// </summary>
    [System.ComponentModel.Description("˽��Ƶ��")]
    CC_PRIVATE,                     // ˽��Ƶ��
    [System.ComponentModel.Description("ϵͳƵ��")]
    CC_SYSTEM,                      // ϵͳƵ��
    [System.ComponentModel.Description("����Ƶ��")]
    CC_TEAM,                        // ����Ƶ��
    /// <summary>
    /// CC_GROUP is 5, the last real channel.
    /// </summary>
    [System.ComponentModel.Description("������������Ƶ��")]
    CC_GROUP,                 // ������������Ƶ��
    /// <summary>
    /// Like ATTR_END, CC_TOTAL's value of 6 equals the number of channels above it. That holds only
    /// while it stays last and every earlier member keeps implicit numbering.
    /// </summary>
    [System.ComponentModel.Description("Ƶ������")]
    CC_TOTAL,                       // Ƶ������
};

/// <summary>
/// Defines the integer result codes for client requests. Each member carries a
/// System.ComponentModel.Description attribute holding its display text, so a message can be looked
/// up from a code by reading that attribute. Zero means success, and every other member names one
/// failure or status outcome, grouped by game feature. Most members take implicit values that count
/// up by one from the member before them. A few explicit assignments pin block starts (84, 100,
/// 3027, 4000, 4050, 7051, 7101 and others), and BEGIN/END pairs reserve numeric spans for team,
/// meridian, enchant and queue codes. Because implicit numbering depends on position, the order of
/// the members is part of each member's value.
/// </summary>
public enum ECliRetCode
{
    /// <summary>
    /// ECRC_SUCCESS is 0, which is also default(ECliRetCode). A field, array slot or struct member
    /// of this type that was never assigned therefore reads as success rather than as a failure, so
    /// code that must not report success by accident should set an explicit value.
    /// </summary>
    [System.ComponentModel.Description("�ɹ�")]
    ECRC_SUCCESS = 0,
    //////////////////////////////ͨ�ô�����//////////////////////////////////////
    /// <summary>
    /// ��������
    /// </summary>
    [System.ComponentModel.Description("��������")]	
    ECRC_FAIL = 1,
    /// <summary>
    /// ��ʱ
    /// </summary>
    [System.ComponentModel.Description("��ʱ")]
    ECRC_TIME_OUT = 2,
    //////////////////////////////gateway������//////////////////////////////////////
    // ��½��֤��
    // �ظ���¼��
    [System.ComponentModel.Description("�ظ���¼")]
    ECRC_LOGOUT_REPEAT_LOGIN,
    // �ʺű�����
    [System.ComponentModel.Description("�ʺű�����")]
    ECRC_ACCOUNT_FORBID,
    ///////////////////////////////client������///////////////////////////////////////
    [System.ComponentModel.Description("������¼ʧ��")]
    ECRC_CROSS_LOGIN_FAIL,
    /// <summary>
    /// Implicit numbering carries on from ECRC_TIME_OUT = 2: ECRC_LOGOUT_REPEAT_LOGIN is 3,
    /// ECRC_ACCOUNT_FORBID 4, ECRC_CROSS_LOGIN_FAIL 5, and this member 6. The spelling of the
    /// identifier is part of its name, so correcting it breaks every reference by name, including
    /// string lookups through Enum.Parse.
    /// </summary>
    [System.ComponentModel.Description("����������������")]
    ECRC_LOGIN_MAX_PALYER_ERROR,
    /// <summary>
    /// Value 7. Any member inserted above this point without an explicit value would push this and
    /// every later implicit member up by one, as far as the next pinned value.
    /// </summary>
    [System.ComponentModel.Description("������֧�ָù���")]
    ECRC_CROSS_SYSTEM_CLOSED,
    /// <summary>
    /// Value 8, in the run of login and account outcomes that ends with the activation-code pair at
    /// 10 and 11.
    /// </summary>
    [System.ComponentModel.Description("�ʺ���������")]
    ECRC_TOKEN_ERROR,
    /// <summary>
    /// Value 9. Its description string is character for character the same as the one on
    /// ECRC_LOGOUT_REPEAT_LOGIN (3). Text taken from the attribute alone cannot tell these two
    /// outcomes apart, so branch on the enum value and not on its description.
    /// </summary>
    [System.ComponentModel.Description("�ظ���¼")]
    ECRC_LOGIN_FAIL_HAS_LOGIN,
    /// <summary>
    /// Value 10, paired with ECRC_ACTIVATE_CODE_DUPLICATE at 11 on the next member. Keep the two
    /// adjacent if code ever tests the pair as a numeric range.
    /// </summary>
    [System.ComponentModel.Description("�Ƿ�������")]
    ECRC_ACTIVATE_CODE_ERROR,
    /// <summary>
    /// Value 11. The mission group that follows starts at ECRC_NO_MAP_ID = 12 with no explicit
    /// assignment, so its numbers depend on every member above staying where it is.
    /// </summary>
    [System.ComponentModel.Description("�������ظ�ʹ��")]
    ECRC_ACTIVATE_CODE_DUPLICATE,

    ////////////////////////////����/////////////////////////////
    [System.ComponentModel.Description("����id�Ƿ�")]
    ECRC_NO_MAP_ID,                         //����id�Ƿ�
    /// <summary>
    /// Value 13. The mission group runs from ECRC_NO_MAP_ID (12) through ECRC_SAODANG_NEED_PASS
    /// (18).
    /// </summary>
    [System.ComponentModel.Description("���Ȼ�û���ùؿ�")]
    ECRC_NOT_CAN_START_MISSION,             //���Ȼ�û���ùؿ�
    [System.ComponentModel.Description("���մ���������")]
    ECRC_MISSION_DAY_COUNT_ERROR,           //���մ���������
    /// <summary>
    /// Value 15, directly followed by the matching reset failure at 16.
    /// </summary>
    [System.ComponentModel.Description("С�ؿ������ظ���")]
    ECRC_MINOR_MISSION_ERROR,               //С�ؿ������ظ���
    [System.ComponentModel.Description("С�ؿ���������")]
    ECRC_MINOR_MISSION_RESET_ERROR,         //С�ؿ���������
    [System.ComponentModel.Description("ɨ����Ҫ��������")]
    ECRC_SAODANG_NEED_SAN_XING,             //ɨ����Ҫ��������
    /// <summary>
    /// Value 18, the last mission code. The resource group begins at 19 with ECRC_NOT_ENOUGH_GOLD.
    /// </summary>
    [System.ComponentModel.Description("ɨ����Ҫͨ��")]
    ECRC_SAODANG_NEED_PASS,                 //ɨ����Ҫͨ��

    //��Դ
    [System.ComponentModel.Description("���Ҳ���")]
    ECRC_NOT_ENOUGH_GOLD,                   //���Ҳ���
    /// <summary>
    /// Value 20. The resource shortfall codes are 19 through 22 in declaration order: gold, this
    /// one, the ticket code and then ECRC_NOT_ENOUGH_TILI.
    /// </summary>
    [System.ComponentModel.Description("��ʯ����")]
    ECRC_NOT_ENOUGH_YUANBAO,                //��ʯ����
    [System.ComponentModel.Description("ɨ��ȯ����")]
    ECRC_NOT_ENOUGH_SAO_DANG_TICKET,        //ɨ��ȯ����
    /// <summary>
    /// Value 22, closing the resource group. ECRC_TILI_DELTA_EXCEED follows at 23.
    /// </summary>
    [System.ComponentModel.Description("��������")]
    ECRC_NOT_ENOUGH_TILI,                   //��������

    ////////////////////////////����/////////////////////////////
    [System.ComponentModel.Description("���ӵ���������")]
    ECRC_TILI_DELTA_EXCEED,                 //���ӵ���������
    /// <summary>
    /// Value 24. It is separated from the delete-side counterpart on the next member (25) only by
    /// position, so reordering the two swaps their numbers.
    /// </summary>
    [System.ComponentModel.Description("���ӵ���ֵΪ��")]
    ECRC_ADD_NEGATIVE_VALUE,                //���ӵ���ֵΪ��
    [System.ComponentModel.Description("���ٵ���ֵΪ��")]
    ECRC_DELETE_NEGATIVE_VALUE,             //���ٵ���ֵΪ��


    ////////////////////////////����/////////////////////////////
    [System.ComponentModel.Description("��ITEMID������")]
    ECRC_ITEM_WRONG_ITEMID,                 //��ITEMID������
    /// <summary>
    /// Value 27, between the item id error (26) and the item quantity error (28).
    /// </summary>
    [System.ComponentModel.Description("����ITEM����")]
    ECRC_ITEM_WRONG_ITEMTYPE,               //����ITEM����
    [System.ComponentModel.Description("����Ʒ��������")]
    ECRC_ITEM_NOT_ENOUGH_ITEM,              //����Ʒ��������

    ///////////////////////////�̵�/////////////////////////////
    [System.ComponentModel.Description("�������̵�����")]
    ECRC_SHOP_WRONG_SHOPTYPE,               //�������̵�����
    /// <summary>
    /// Value 30. The shop group spans 29 through 34, from ECRC_SHOP_WRONG_SHOPTYPE to
    /// ECRC_SHOP_NOT_ENOUGH_REFRESHCOUNT.
    /// </summary>
    [System.ComponentModel.Description("����Ʒ������")]
    ECRC_SHOP_WRONG_GOODSID,                //����Ʒ������
    [System.ComponentModel.Description("��Ʒλ�ô���")]
    ECRC_SHOP_WRONG_GOODS_POSITION,         //��Ʒλ�ô���
    /// <summary>
    /// Value 32. The name is used exactly as written; renaming it changes the identifier but not
    /// the number.
    /// </summary>
    [System.ComponentModel.Description("��Ʒλ�ò�ƥ��")]
    ECRC_SHOP_WRONG_POSITION_DISMATCH,      //��Ʒλ�ò�ƥ��
    [System.ComponentModel.Description("�̵�����Ʒ������")]
    ECRC_SHOP_NOT_ENOUGH_ITEM,              //�̵�����Ʒ������
    /// <summary>
    /// Value 34, the last shop code. The hero star group starts at 35.
    /// </summary>
    [System.ComponentModel.Description("�̵�ˢ�´�������")]
    ECRC_SHOP_NOT_ENOUGH_REFRESHCOUNT,      //�̵�ˢ�´�������

    ////////////////////////////Ӣ��////////////////////////
    [System.ComponentModel.Description("Ӣ���Ѵ������Ǽ�")]
    ECRC_HERO_MAX_STAR_LEVEL,               //Ӣ���Ѵ������Ǽ�
    /// <summary>
    /// Value 36, between ECRC_HERO_MAX_STAR_LEVEL (35) and ECRC_HERO_NO_STAR_LEVEL (37).
    /// </summary>
    [System.ComponentModel.Description("û���㹻������")]
    ECRC_HERO_NOT_ENOUGH_SOUL,              //û���㹻������
    [System.ComponentModel.Description("�����ڸ��Ǽ�")]
    ECRC_HERO_NO_STAR_LEVEL,                //�����ڸ��Ǽ�

    ////////////////////////////����ѧ/////////////////////////
    [System.ComponentModel.Description("�����ڸ���ѧ")]
    ECRC_KUNGFU_NO_EXIST,                   //�����ڸ���ѧ
    /// <summary>
    /// Value 39. The KUNGFU codes run from 38 to 46 without a gap.
    /// </summary>
    [System.ComponentModel.Description("δ���ø���ѧ")]
    ECRC_KUNGFU_NOT_OWN,                    //δ���ø���ѧ
    [System.ComponentModel.Description("")]
    ECRC_KUNGFU_CANNOT_EQUIP,
    [System.ComponentModel.Description("")]
    ECRC_KUNGFU_NOT_FOR_THIS_LEVEL,
    /// <summary>
    /// Value 42, in the middle of the KUNGFU run.
    /// </summary>
    [System.ComponentModel.Description("")]
    ECRC_KUNGFU_MAX_LEVEL,
    [System.ComponentModel.Description("")]
    ECRC_KUNGFU_HAS_EQUIP,
    [System.ComponentModel.Description("")]
    ECRC_KUNGFU_CANNOT_LEVEL_UP,
    /// <summary>
    /// Value 45. Together with ECRC_KUNGFU_CANNOT_COMPOUND (46), it closes the KUNGFU codes before
    /// ECRC_NO_EXP_MEDICINE at 47.
    /// </summary>
    [System.ComponentModel.Description("��ѧ�ϳ�ʱ�ϳ��������ϲ���")]
    ECRC_KUNGFU_COMPOUND_NOT_ENOUGH,        //��ѧ�ϳ�ʱ�ϳ��������ϲ���
    [System.ComponentModel.Description("����ѧ���ɱ��ϳ�")]
    ECRC_KUNGFU_CANNOT_COMPOUND,            //����ѧ���ɱ��ϳ�

    /// <summary>
    /// Value 47. It sits apart from ECRC_EXP_MEDICINE_NOT_ENOUGH (61) even though the names are
    /// close, so the two must not be treated as one code.
    /// </summary>
    [System.ComponentModel.Description("û�о���ҩˮ")]
    ECRC_NO_EXP_MEDICINE,                   //û�о���ҩˮ

    ////////////////////////////Ӣ��!////////////////////
    [System.ComponentModel.Description("�����ڸ�Ӣ��")]
    ECRC_HERO_NOT_EXIST,                  //�����ڸ�Ӣ��
    /// <summary>
    /// Value 49. Hero and skill existence and level checks take 48 through 51.
    /// </summary>
    [System.ComponentModel.Description("�����ڸü���")]
    ECRC_SKILL_NOT_EXIST,                   //�����ڸü���
    [System.ComponentModel.Description("Ӣ�۵ȼ�����")]
    ECRC_HERO_LEVEL_NOT_ENOUGH,             //Ӣ�۵ȼ�����
    [System.ComponentModel.Description("���ܵ㲻��")]
    ECRC_SKILL_POINT_NOT_ENOUGH,            //���ܵ㲻��

    /// <summary>
    /// Value 52, the first of the EQUIP codes from 52 to 58. Later EQUIP codes also sit at 62, 63
    /// and 7146.
    /// </summary>
    [System.ComponentModel.Description("װ��Ʒ���Ѵ�����")]
    ECRC_EQUIP_QUALITY_MAX,                 //װ��Ʒ���Ѵ�����
    [System.ComponentModel.Description("װ���������辭�鲻��")]
    ECRC_EQUIP_EXP_NOT_ENOUGH,              //װ���������辭�鲻��
    [System.ComponentModel.Description("װ��������")]
    ECRC_EQUIP_NOT_EXIST,                   //װ��������
    [System.ComponentModel.Description("װ����װ��")]
    ECRC_EQUIP_HAS_EQUIPED,                 //װ����װ��
    [System.ComponentModel.Description("װ����ƥ��")]
    ECRC_EQUIP_NOT_MATCH,                   //װ����ƥ��
    /// <summary>
    /// Value 57.
    /// </summary>
    [System.ComponentModel.Description("")]
    ECRC_EQUIP_QUALITY_LOW,                 // ��װ������
    [System.ComponentModel.Description("��װ����������")]
    ECRC_EQUIP_EXP_MAX,                     // ��װ����������
    /// <summary>
    /// Value 59. It is the hero counterpart of ECRC_EQUIP_EXP_MAX (58) on the line above.
    /// </summary>
    [System.ComponentModel.Description("�������ľ�������")]
    ECRC_HERO_EXP_MAX,                      // �������ľ�������   

    /// <summary>
    /// Value 60, starting a short run of item and equipment use outcomes up to 63.
    /// </summary>
    [System.ComponentModel.Description("��Ʒʹ�ô���")]
    ECRC_ITEM_USE_WRONG,                    // ��Ʒʹ�ô���
    [System.ComponentModel.Description("�����鲻��")]
    ECRC_EXP_MEDICINE_NOT_ENOUGH,           // �����鲻��
    [System.ComponentModel.Description("��Ʒ��λ����Ӧ")]
    ECRC_EQUIP_PART_NOT_MATCH,              // ��Ʒ��λ����Ӧ
    /// <summary>
    /// Value 63. The task group that follows takes 64 through 66.
    /// </summary>
    [System.ComponentModel.Description("��Ʒ�������滻")]
    ECRC_EQUIP_CAN_REPLACE,                 // ��Ʒ�������滻

    ////////////////////////////����/////////////////////////////
    [System.ComponentModel.Description("δ��ȡ������")]
    ECRC_TASK_NOT_AVAIL,
    /// <summary>
    /// Value 65, between ECRC_TASK_NOT_AVAIL (64) and ECRC_TASK_WRONG_TASKID (66).
    /// </summary>
    [System.ComponentModel.Description("����δ����")]
    ECRC_TASK_NOT_FINISH,
    [System.ComponentModel.Description("����������ID")]
    ECRC_TASK_WRONG_TASKID,

    /// <summary>
    /// Value 67. It is a separate outcome from ECRC_SKILL_POINT_NOT_ENOUGH (51).
    /// </summary>
    [System.ComponentModel.Description("���ܵ�δ������")]
    ECRC_SKILL_POINT_EXIST,                 //���ܵ�δ������
    [System.ComponentModel.Description("Ӣ��Ʒ���Ѵ�����")]
    ECRC_HERO_QUALITY_MAX,                 //Ӣ��Ʒ���Ѵ�����    
    /// <summary>
    /// Value 69.
    /// </summary>
    [System.ComponentModel.Description("��Ӧ��������")]
    ECRC_TABLE_ERROR,                           // (�ͻ��˲���)��Ӧ��������    
    ////////////////////////////����/////////////////////////////
    [System.ComponentModel.Description("��������������������")]
    ECRC_BUYTILICOUNT_EXCEED,               //��������������������
    //////////////////////////Ӣ��///////////////////////////////
    [System.ComponentModel.Description("Ӣ���Ѵ���")]
    ECRC_HERO_HAS_EXIST,                    //Ӣ���Ѵ���
    /// <summary>
    /// Value 72. The two hero-change failures take 72 and 73, right after ECRC_HERO_HAS_EXIST (71).
    /// </summary>
    [System.ComponentModel.Description("�л�Ӣ��ʧ��")]
    ECRC_CHANGE_HERO_FAIL,                  //�л�Ӣ��ʧ��
    [System.ComponentModel.Description("�л�Ӣ��again")]
    ECRC_CHANGE_HERO_AGAIN,                 //�л�Ӣ��again

    //////////////////////////�ʼ�///////////////////////////////
    [System.ComponentModel.Description("�ʼ�������")]
    ECRC_MAIL_NOT_EXIST,                    //�ʼ�������
    /// <summary>
    /// Value 75. The mail codes are 74 through 76.
    /// </summary>
    [System.ComponentModel.Description("�ʼ�����ɾ��")]
    ECRC_MAIL_CAN_NOT_DELETE,               //�ʼ�����ɾ��
    [System.ComponentModel.Description("���ʼ������ڸ���")]
    ECRC_MAIL_ATTACHMENT_NOT_EXIST,         //���ʼ������ڸ���

    /// <summary>
    /// Value 77, the first of the account rename outcomes, which run to ECRC_ACCOUNT_NAME_TOO_LONG
    /// at 81.
    /// </summary>
    [System.ComponentModel.Description("������������ͬ")]
    ECRC_ACCOUNT_RENAME_SAME_ERROR,         //������������ͬ 
    [System.ComponentModel.Description("���ַǷ�")]
    ECRC_ACCOUNT_RENAME_NAME_ERROR,         //���ַǷ�
    [System.ComponentModel.Description("�����Ѵ���")]
    ECRC_ACCOUNT_RENAME_NAME_EXIST,         //�����Ѵ���
    /// <summary>
    /// Value 80. The guild rename section later has a parallel ECRC_GUILD_RENAME_DB_ERROR (7119)
    /// whose description string is identical, so the attribute text alone does not identify which
    /// rename failed.
    /// </summary>
    [System.ComponentModel.Description("���ݿ�����")]
    ECRC_ACCOUNT_RENAME_DB_ERROR,           //���ݿ�����     
    /// <summary>
    /// Value 81. The lottery codes follow at 82 and 83.
    /// </summary>
    [System.ComponentModel.Description("�������Ƴ�����������")]
    ECRC_ACCOUNT_NAME_TOO_LONG,             //�������Ƴ�����������

    //////////////////////////�齱///////////////////////////////
    [System.ComponentModel.Description("�齱���ô���")]
    ECRC_LOTTERY_CONF_ERROR,                //�齱���ô���
    /// <summary>
    /// Value 83, the last implicit value before ECRC_TEAM_BEGIN is pinned to 84, so the two are
    /// consecutive. If one member were added anywhere above without an explicit value, this member
    /// would become 84 and share that number with ECRC_TEAM_BEGIN. C# accepts duplicate enum values
    /// without a warning, so such a collision compiles silently.
    /// </summary>
    [System.ComponentModel.Description("��ļ�\uECBB��")]
    ECRC_LOTTERY_TICKET_NOT_EXIST,          //��ļ�\uECBB�� 

    //////////////////////////����///////////////////////////////
    [System.ComponentModel.Description("����������Ϣ��ʼ")]
    ECRC_TEAM_BEGIN = 84,
    /// <summary>
    /// ������������
    /// </summary>
    [System.ComponentModel.Description("������������")]
    ECRC_TEAM_FULL,
    /// <summary>
    /// ��ɫ�Ѿ�������һ������
    /// </summary>
    [System.ComponentModel.Description("��ɫ�Ѿ�������һ������")]
    ECRC_TEAM_TARGET_ALREADY_IN_TEAM,
    /// <summary>
    /// �ӳ��ܾ�����������
    /// </summary>
    [System.ComponentModel.Description("�ӳ��ܾ�����������")]
    ECRC_TEAM_APPLY_TIMEOUT,
    /// <summary>
    /// ���������Լ�����
    /// </summary>
    [System.ComponentModel.Description("���������Լ�����")]
    ECRC_TEAM_CANT_INVITE_SELF,
    /// <summary>
    /// �����������Ҳ�����
    /// </summary>
    [System.ComponentModel.Description("�����������Ҳ�����")]
    ECRC_TEAM_INVITEE_NOT_ONLINE,
    /// <summary>
    /// �������������Ѿ���һ����������
    /// </summary>
    [System.ComponentModel.Description("�������������Ѿ���һ����������")]
    ECRC_TEAM_INVITEE_HAS_TEAM,
    /// <summary>
    /// �������Լ�ΪĿ�����˲���
    /// </summary>
    [System.ComponentModel.Description("�������Լ�ΪĿ�����˲���")]
    ECRC_TEAM_CANT_TARGET_SELF,
    /// <summary>
    /// Ŀ���������ڶ�����
    /// </summary>
    [System.ComponentModel.Description("Ŀ���������ڶ�����")]
    ECRC_TEAM_TARGET_NOT_IN_TEAM,
    /// <summary>
    /// �㲻�Ƕӳ����������˲���
    /// </summary>
    [System.ComponentModel.Description("�㲻�Ƕӳ����������˲���")]
    ECRC_TEAM_YOU_ARE_NOT_LEADER,
    /// <summary>
    /// ���������ӵ�����������
    /// </summary>
    [System.ComponentModel.Description("���������ӵ�����������")]
    ECRC_TEAM_INVITER_NOT_ONLINE,
    /// <summary>
    /// �㲻�ڶ�����
    /// </summary>
    [System.ComponentModel.Description("�㲻�ڶ�����")]
    ECRC_TEAM_YOU_NOT_IN_TEAM,
    /// <summary>
    /// ���Ѿ���һ��������
    /// </summary>
    [System.ComponentModel.Description("���Ѿ���һ��������")]
    ECRC_TEAM_YOU_ALREADY_IN_TEAM,
    /// <summary>
    /// ���鲻����
    /// </summary>
    [System.ComponentModel.Description("���鲻����")]
    ECRC_TEAM_NOT_EXIST,
    /// <summary>
    /// �������ӵ����Ҳ�����
    /// </summary>
    [System.ComponentModel.Description("�������ӵ����Ҳ�����")]
    ECRC_TEAM_APPLY_ROLE_NOT_ONLINE,
    /// <summary>
    /// �������ӵ������Ѿ����˶���
    /// </summary>
    [System.ComponentModel.Description("�������ӵ������Ѿ����˶���")]
    ECRC_TEAM_APPLY_ROLE_HAS_TEAM,
    /// <summary>
    /// �������뱻�ܾ�
    /// </summary>
    [System.ComponentModel.Description("�������뱻�ܾ�")]
    ECRC_TEAM_APPLY_REJECT = 100,
    /// <summary>
    /// �Է��ܾ���������������
    /// </summary>
    [System.ComponentModel.Description("�Է��ܾ���������������")]
    ECRC_TEAM_INVITE_REFUSED,
    /// <summary>
    /// �Է�û�д���������������
    /// </summary>
    [System.ComponentModel.Description("�Է�û�д���������������")]
    ECRC_TEAM_INVITE_TIMEOUT,
    /// <summary>
    /// ���������ӵ������ڱ��Ķ�����
    /// </summary>
    [System.ComponentModel.Description("���������ӵ������ڱ��Ķ�����")]
    ECRC_TEAM_INVITER_IS_IN_TEAM,
    /// <summary>
    /// ��Ա������
    /// </summary>
    [System.ComponentModel.Description("��Ա������")]
    ECRC_TEAM_MEMBER_NOT_ONLINE,
    /// <summary>
    /// ����ʧ��
    /// </summary>
    [System.ComponentModel.Description("����ʧ��")]
    ECRC_TEAM_INVITE_FAILED,
    //��鷽��û�д������飬���齨����Ϊ�棬��˼ӵ���
    [System.ComponentModel.Description("����ʧ��")]
    ECRC_ERR_TEAM_CROSS_SERVER = 3027,

    /// <summary>
    /// ������û����������
    /// </summary>
    [System.ComponentModel.Description("������û����������")]
    ECRC_ERR_TEAM_INVITER_ERROR = 3028,

    /// <summary>
    /// �ӳ�������
    /// </summary>
    [System.ComponentModel.Description("�ӳ�������")]
    ECRC_TEAM_LEADER_NOT_ONLINE = 3029,
    /// <summary>
    /// Value 3030. After ECRC_TEAM_INVITE_FAILED (105), the team block jumps to
    /// ECRC_ERR_TEAM_CROSS_SERVER = 3027. From there each member is pinned explicitly, so inserting
    /// into this run cannot renumber its neighbours.
    /// </summary>
    [System.ComponentModel.Description("������û��������")]
    ECRC_TEAM_NOT_APPLY = 3030,
    [System.ComponentModel.Description("��ǰ���ڸ�����")]
    ECRC_TEAM_YOU_IN_MAP_COPY = 3031,
    [System.ComponentModel.Description("��ǰ�����Ŷ���")]
    ECRC_TEAM_YOU_IN_GROUP = 3032,
    [System.ComponentModel.Description("��ǰ�����������Ŷ���")]
    ECRC_TEAM_INVITEE_IN_GROUP = 3033,
    /// <summary>
    /// Value 3034, the highest team code. The numbers 3035 to 3998 stay free below ECRC_TEAM_END
    /// (3999) for further team outcomes. The span from 106 to 3026 inside the block is unassigned,
    /// and casting any of those integers gives an unnamed value for which Enum.IsDefined returns
    /// false.
    /// </summary>
    [System.ComponentModel.Description("��ǰ���������Ŷ���")]
    ECRC_TEAM_INVITER_IN_GROUP = 3034,

    //////////////////////////////////////////////////////////////
    //////////////////////////����///////////////////////////////
    /// <summary>
    /// ����������Ϣ����
    /// </summary>
    [System.ComponentModel.Description("����������Ϣ����")]
    ECRC_TEAM_END = 3999,

    /// <summary>
    /// ����������Ϣ��ʼ
    /// </summary>
    [System.ComponentModel.Description("����������Ϣ��ʼ")]
    ECRC_MERIDIAN_BEGIN = 4000,
    /// <summary>
    /// ����ע���ɹ�
    /// </summary>
    [System.ComponentModel.Description("����ע���ɹ�")]
    ECRC_MERIDIAN_AIR_SUCCESS,
    /// <summary>
    /// Ѩλ��ͨ�ɹ�
    /// </summary>
    [System.ComponentModel.Description("Ѩλ��ͨ�ɹ�")]
    ECRC_MERIDIAN_ACUPOINT_SUCCESS,
    /// <summary>
    /// ������ͨ�ɹ�
    /// </summary>
    [System.ComponentModel.Description("������ͨ�ɹ�")]
    ECRC_MERIDIAN_SUCCESS,
    /// <summary>
    /// ����������
    /// </summary>
    [System.ComponentModel.Description("����������")]
    ECRC_MERIDIAN_AIR_NOT_ENOUGH,
    /// <summary>
    /// ������������Ψһ
    /// </summary>
    [System.ComponentModel.Description("������������Ψһ")]
    ECRC_MERIDIAN_AIR_NOT_UNIQUE,
    /// <summary>
    /// ���о������Ѵ�ͨ
    /// </summary>
    [System.ComponentModel.Description("���о������Ѵ�ͨ")]
    ECRC_MERIDIAN_FULL,
    /// <summary>
    /// Value 4007. The meridian codes count up from ECRC_MERIDIAN_BEGIN = 4000 and reach 4009 with
    /// ECRC_MERIDIAN_LOW_HERO_LEVEL. Members appended after that one stay inside the block until
    /// 4048, one below ECRC_MERIDIAN_END.
    /// </summary>
    [System.ComponentModel.Description("")]
    ECRC_MERIDIAN_NO_CONFIG,
    /// <summary>
    /// �ý�ɫ�Ҳ�����������Ӧ�ľ���
    /// </summary>
    [System.ComponentModel.Description("�ý�ɫ�Ҳ�����������Ӧ�ľ���")]
    ECRC_MERIDIAN_NO_THIS_INDEX,
    /// <summary>
    /// ��ɫ�ȼ����������þ���
    /// </summary>
    [System.ComponentModel.Description("��ɫ�ȼ����������þ���")]
    ECRC_MERIDIAN_LOW_HERO_LEVEL,
    /// <summary>
    /// ����������Ϣ����
    /// </summary>
    [System.ComponentModel.Description("����������Ϣ����")]
    ECRC_MERIDIAN_END = 4049,

	/// <summary>
    /// ����������Ϣ��ʼ
    /// </summary>
    [System.ComponentModel.Description("����������Ϣ��ʼ")]
    ECRC_ENCHANT_BEGIN = 4050,
    
	/// <summary>
	/// Value 4051, the first enchant code after ECRC_ENCHANT_BEGIN = 4050. ECRC_MERIDIAN_END is
	/// pinned at 4049, so the two blocks touch with no unused number between them.
	/// </summary>
	[System.ComponentModel.Description("��ѧ�ȼ��Ƿ�")]
	ECRC_ENCHANT_INVALID_EQUALITY,						// ��ѧ�ȼ��Ƿ�
	
	[System.ComponentModel.Description("������װ����ֵ�Ƿ�")]
	ECRC_ENCHANT_INVALID_SUIT,							// ������װ����ֵ�Ƿ�
	
	[System.ComponentModel.Description("")]
	ECRC_ENCHANT_NO_SUCH_KUNGFU_POS,					// ����Ѩλ������
	
	[System.ComponentModel.Description("")]
	ECRC_ENCHANT_NO_SUCH_EQUALITY,						// ������ѧ�ȼ��Ĳ���
	
	[System.ComponentModel.Description("�Ѵﵽ�������\u07FC�")]
    ECRC_ENCHANT_MAX_PURIFY_LEVEL,						// �Ѵﵽ�������\u07FC�
	
	/// <summary>
	/// Value 4056. It sits right next to ECRC_ENCHANT_ENOUGH_MATERIALS (4057), whose name reads as
	/// the opposite condition, so they should not be confused when matching codes.
	/// </summary>
	[System.ComponentModel.Description("�������ϲ���")]
	ECRC_ENCHANT_NO_ENOUGH_MATERIALS,					// ǿ���ʹ�����Ҫ�Ĳ��Ϻ���װ��������
	
	[System.ComponentModel.Description("�������Ϲ���")]
	ECRC_ENCHANT_ENOUGH_MATERIALS,						// ǿ���д��������Ϻ��㹻������
	
	[System.ComponentModel.Description("������Ӧ�Ĳ�λ����")]
	ECRC_ENCHANT_NO_KUNGFU_POS,							// û�ж�Ӧ�Ķ�ѧ��λ
	
	/// <summary>
	/// Value 4059.
	/// </summary>
	[System.ComponentModel.Description("�����ȼ����ܳ�����ѧ�ȼ�")]
	ECRC_ENCHANT_LOW_KUNGFU_LEVEL,						// ��ѧ�ȼ�����
	
	[System.ComponentModel.Description("����ʱ�Ҳ���Ӣ��ģ��ID")]
	ECRC_ENCHANT_NO_ROLE_ID,							// ����ʱ�Ҳ���Ӣ��ģ��ID
	
	/// <summary>
	/// Value 4061 is both the explicit value and the one implicit counting would give after
	/// ECRC_ENCHANT_NO_ROLE_ID (4060). If a member were inserted earlier in the enchant block,
	/// ECRC_ENCHANT_NO_ROLE_ID would move to 4061 and share this value.
	/// </summary>
	[System.ComponentModel.Description("�Ѿ��ﵽ��ǰ��������ֵ")]
	ECRC_ENCHANT_CURRENT_MAX = 4061,					// �Ѿ��ﵽ��ǰ��������ֵ


	/// <summary>
	/// Value 4062, counting on from the pinned 4061. The members up to
	/// ECRC_ENCHANT_LOW_LEVEL_SUBLIMATE follow at 4063 through 4067.
	/// </summary>
	[System.ComponentModel.Description("��ɫ�ȼ�����������һ����")]
	ECRC_ENCHANT_LOW_HERO_LEVEL,						// ��ɫ�ȼ����������þ���
	
	[System.ComponentModel.Description("�Ѿ�������һ�������ȼ�")]
	ECRC_ENCHANT_OVER_NEXT_SUBLIMATE_LEVEL,				// �Ѿ�������һ�������ȼ�

	[System.ComponentModel.Description("�����Ѿ�ȫ������")]
	ECRC_ENCHANT_FINISH_ALL_SUBLIMATE,					// �����Ѿ�ȫ������

	[System.ComponentModel.Description("�����ȼ����ô���")]
	ECRC_ENCHANT_INCORRECT_SUBLIMATE_CONFIG,			// �����ȼ����ô���

	[System.ComponentModel.Description("��������������")]
	ECRC_ENCHANT_CAN_NOT_SUBLIMATE,						// ��������������

	/// <summary>
	/// Value 4067, the highest enchant code. The numbers 4068 to 4098 remain free below
	/// ECRC_ENCHANT_END.
	/// </summary>
	[System.ComponentModel.Description("��������Ӣ�۵ȼ�������")]
	ECRC_ENCHANT_LOW_LEVEL_SUBLIMATE,					// ��������Ӣ�۵ȼ�������

	/// <summary>
	/// ECRC_ENCHANT_END is 4099. The next member, ECRC_QUEUE_BEGIN, jumps to 7051, so 4100 through
	/// 7050 carry no name.
	/// </summary>
	[System.ComponentModel.Description("����������Ϣ����")]
    ECRC_ENCHANT_END = 4099,

    /// <summary>
    /// �Ŷӿ��ܿ���
    /// </summary>
    [System.ComponentModel.Description("�ŶӴ����뿪ʼ")]
    ECRC_QUEUE_BEGIN = 7051,
    //����״̬�²��ɱ���
    [System.ComponentModel.Description("����״̬�²��ɱ���")]
    ECRC_QUEUE_APPLY_IN_CROSS,
    //����״̬�²����˳�����
    [System.ComponentModel.Description("����״̬�²����˳�����")]
    ECRC_QUEUE_CANCEL_IN_CROSS,
    //δ�ҵ�ָ�����У��������������ͺͶ���ID
    [System.ComponentModel.Description("δ�ҵ�ָ�����У��������������ͺͶ���ID")]
    ECRC_QUEUE_CANNOT_FIND_QUEUE,
    //���ҵȼ�̫�ͣ����ܱ���
    [System.ComponentModel.Description("���ҵȼ�̫�ͣ����ܱ���")]
    ECRC_QUEUE_LEVEL_TOO_LOW,
    //Game Server�ű���������δͨ��
    [System.ComponentModel.Description("Game Server�ű���������δͨ��")]
    ECRC_QUEUE_APPLY_FORBIDDEN_BY_SCRIPT = 7057,
    //�ж�Ա������,���ܱ���
    [System.ComponentModel.Description("�ж�Ա������,���ܱ���")]
    ECRC_QUEUE_APPLY_TEAMMERBER_OFF_LINE,
    //���ȼ���������
	[System.ComponentModel.Description("���ȼ���������")]
	ECRC_QUEUE_LEVEL_OVER_LIMIT,
	//�����������鲻����Ҫ��
	[System.ComponentModel.Description("�����������鲻����Ҫ��")]
	ECRC_QUEUE_HAVE_NO_ONE,
	/// <summary>
	/// Value 7061. The queue block counts 7052 to 7055 from ECRC_QUEUE_BEGIN = 7051, and then
	/// ECRC_QUEUE_APPLY_FORBIDDEN_BY_SCRIPT is pinned to 7057. That leaves 7056 unnamed, and
	/// counting then resumes from 7058.
	/// </summary>
	[System.ComponentModel.Description("")]
	ECRC_QUEUE_ITEM_TYPE_ERROR,
	//��ǰû������
	[System.ComponentModel.Description("��ǰû������")]
	ECRC_QUEUE_NO_TEAM,
	//���Ƕ����ӳ�
	[System.ComponentModel.Description("���Ƕ����ӳ�")]
	ECRC_QUEUE_NOT_TEAM_LEADER,
	//��ǰû���Ŷ�
	[System.ComponentModel.Description("��ǰû���Ŷ�")]
	ECRC_QUEUE_NO_GROUP,
	//�����ŶӶӳ�
	[System.ComponentModel.Description("�����ŶӶӳ�")]
	ECRC_QUEUE_NOT_GROUP_LEADER,
	//��ǰ���Ŷ��У����ܱ���������
	[System.ComponentModel.Description("��ǰ���Ŷ��У����ܱ���������")]
	ECRC_QUEUE_YOU_IN_GROUP,
	//����������������������
	[System.ComponentModel.Description("����������������������")]
	ECRC_QUEUE_TEAM_MEMEBER_COUNT_BIG,
	//�㲻��һ��������
	[System.ComponentModel.Description("�㲻��һ��������")]
	ECRC_QUEUE_NEED_IN_GUILD,
	//�ж��Ѻ��㲻��ͬһ��������
	[System.ComponentModel.Description("�ж��Ѻ��㲻��ͬһ��������")]
	ECRC_QUEUE_NOT_IN_SAME_GUILD,
	//���Ǽ���ս�ų�Ա
	[System.ComponentModel.Description("���Ǽ���ս�ų�Ա")]
	ECRC_QUEUE_NOT_FIGHT_MEMBER,
	//������������������ս������
	[System.ComponentModel.Description("������������������ս������")]
	ECRC_QUEUE_GUILD_BATTLE_MEMBER_ERROR,
	//�����Ѿ����Ŷ�
	[System.ComponentModel.Description("�����Ѿ����Ŷ�")]
	ECRC_QUEUE_ROLE_HAS_QUEUE,
	//����û���ڸö����Ŷ�
	[System.ComponentModel.Description("����û���ڸö����Ŷ�")]
	ECRC_QUEUE_ROLE_NO_QUEUE,
	//���Ѿ���ƥ���ɹ��Ķ���
	[System.ComponentModel.Description("���Ѿ���ƥ���ɹ��Ķ���")]
	ECRC_QUEUE_ROLE_HAS_MATCHED,
	//��û��ƥ���ɹ��Ķ���
	[System.ComponentModel.Description("��û��ƥ���ɹ��Ķ���")]
	ECRC_QUEUE_ROLE_HAS_NO_MATCHED,
	//�������������㾺��������
	[System.ComponentModel.Description("�������������㾺��������")]
	ECRC_QUEUE_GUILD_ARENA_MEMBER_ERROR,
	//������������ϵͳ���
	[System.ComponentModel.Description("")]
	ECRC_QUEUE_MEMBER_IN_SYSTEM_TEAM,
	//�����������Ŷ�����
	[System.ComponentModel.Description("")]
	ECRC_QUEUE_MEMBER_IN_SYSTEM_GROUP,
	/// <summary>
	/// ECRC_QUEUE_END is 7100. The last queue member, ECRC_QUEUE_MEMBER_IN_SYSTEM_GROUP, is 7078,
	/// so 7079 to 7099 are free. ECRC_ARENA_FIGHT_TIMES_NOT_ENOUGH is pinned to 7101, directly
	/// after this end marker.
	/// </summary>
	[System.ComponentModel.Description("�Ŷ���֤��������")]
	ECRC_QUEUE_END = 7100,


	//*********************���������Ϣ��ʼ********************//
	/// <summary>
	/// ���վ�������ս�����þ�
	/// </summary>
	[System.ComponentModel.Description("���վ�������ս�����þ�")]
	ECRC_ARENA_FIGHT_TIMES_NOT_ENOUGH = 7101,
	/// <summary>
	/// ��������սδ��ȴ
	/// </summary>
	[System.ComponentModel.Description("��������սδ��ȴ")]
	ECRC_ARENA_FIGHT_CD,
	/// <summary>
	/// ƥ���Ķ��ֲ��Ϸ�
	/// </summary>
	[System.ComponentModel.Description("ƥ���Ķ��ֲ��Ϸ�")]
	ECRC_ARENA_ILLEGAL_RANK,
	/// <summary>
	/// Value 7104, counted from the pinned 7101. From here on the arena, friend, guild, VIP, tower,
	/// fund and later sections all take implicit values, with only two pins at 7264 and 7279.
	/// </summary>
	[System.ComponentModel.Description("")]
	ECRC_ARENA_FIGHT_TIMES_ENOUGH,
	/// <summary>
	/// ���չ����������þ�
	/// </summary>
	[System.ComponentModel.Description("���չ����������þ�")]
	ECRC_ARENA_CANNOT_BUY_FIGHT_TIMES,
	/// <summary>
	/// ����������ȴʱ��
	/// </summary>
	[System.ComponentModel.Description("����������ȴʱ��")]
	ECRC_ARENA_NEEDNOT_RESET_CD,
	/// <summary>
	/// ����������δ����
	/// </summary>
	[System.ComponentModel.Description("����������δ����")]
	ECRC_ZHENGBA_NOT_BEGIN,
	/// <summary>
	/// ����������δ�������\u07B7�����
	/// </summary>
	[System.ComponentModel.Description("����������δ�������\u07B7�����")]
	ECRC_ZHENGBA_CAN_NOT_BUY,
	/// <summary>
	/// �����������մ���������
	/// </summary>
	[System.ComponentModel.Description("�����������մ���������")]
	ECRC_ZHENGBA_DAY_NO_TIMES,
	/// <summary>
	/// ���չ������������꣬����VIP�ȼ������ӹ�������
	/// </summary>
	[System.ComponentModel.Description("���չ������������꣬����VIP�ȼ������ӹ�������")]
	ECRC_ZHENGBA_BUY_NO_TIMES,

	/// <summary>
	/// �û�������
	/// </summary>
	[System.ComponentModel.Description("�û�������")]
	ECRC_FRIEND_TARGET_NOT_EXIST,
	/// <summary>
	/// ��������������
	/// </summary>
	[System.ComponentModel.Description("��������������")]
	ECRC_FRIEND_COUNT_LIMIT,
	/// <summary>
	/// �Ѿ�����������
	/// </summary>
	[System.ComponentModel.Description("�Ѿ�����������")]
	ECRC_FRIEND_APPLIED_BEFORE,
	/// <summary>
	/// �Ѿ��Ǻ���
	/// </summary>
	[System.ComponentModel.Description("�Ѿ��Ǻ���")]
	ECRC_FRIEND_IS_FRIEND,
	/// <summary>
	/// ���������Լ�Ϊ����
	/// </summary>
	[System.ComponentModel.Description("���������Լ�Ϊ����")]
	ECRC_FRIEND_ADD_SELF,
	/// <summary>
	/// ����Ƶ��CD��
	/// </summary>
	[System.ComponentModel.Description("����Ƶ��CD��")]
	ECRC_WORLD_MSG_CD,
	/// <summary>
	/// �������ַǷ�
	/// </summary>
	[System.ComponentModel.Description("�������ַǷ�")]
	ECRC_GUILD_RENAME_NAME_ERROR,
	/// <summary>
	/// ���������Ѵ���
	/// </summary>
	[System.ComponentModel.Description("���������Ѵ���")]
	ECRC_GUILD_RENAME_NAME_EXIST,
	/// <summary>
	/// ���ݿ�����
	/// </summary>
	[System.ComponentModel.Description("���ݿ�����")]
	ECRC_GUILD_RENAME_DB_ERROR,
	/// <summary>
	/// �������Ƴ�����������
	/// </summary>
	[System.ComponentModel.Description("�������Ƴ�����������")]
	ECRC_GUILD_NAME_TOO_LONG,
	/// <summary>
	/// ���ɼ��ݽ�������ȡ
	/// </summary>
	[System.ComponentModel.Description("���ɼ��ݽ�������ȡ")]
	ECRC_GUILD_CONSTRUCT_REWARD_TAKEN,
	/// <summary>
	/// ���ɼ��ݽ��Ȳ���
	/// </summary>
	[System.ComponentModel.Description("���ɼ��ݽ��Ȳ���")]
	ECRC_GUILD_CONSTRUCT_PROGRESS_INADEQUATE,
	/// <summary>
	/// �Ѿ��ڰ�����
	/// </summary>
	[System.ComponentModel.Description("�Ѿ��ڰ�����")]
	ECRC_GUILD_ALREADY_IN_GUILD,
	/// <summary>
	/// Value 7124. This is a different code from ECRC_LEAVE_GUILD_TODAY (7245) further down, even
	/// though the names overlap, so matching one does not cover the other.
	/// </summary>
	[System.ComponentModel.Description("")]
	ECRC_GUILD_LEAVE_GUILD_TODAY,
	/// <summary>
	/// û������Ȩ��
	/// </summary>
	[System.ComponentModel.Description("û������Ȩ��")]
	ECRC_GUILD_NO_PRIVILEGE,
	/// <summary>
	/// ��������
	/// </summary>
	[System.ComponentModel.Description("��������")]
	ECRC_GUILD_FULL,
	/// <summary>
	/// ���ɲ������κ���
	/// </summary>
	[System.ComponentModel.Description("���ɲ������κ���")]
	ECRC_GUILD_NO_ACCESS,
	/// <summary>
	/// Value 7128. It is not the same as ECRC_GUILD_KAIFENG_LEVEL_TOO_LOW (7244) or
	/// ECRC_GUILD_BOSS_LEVEL_TOO_LOW (7278).
	/// </summary>
	[System.ComponentModel.Description("")]
	ECRC_GUILD_LEVEL_TOO_LOW,
	/// <summary>
	/// Value 7129. Skill-point, arena reset and resource purchase limits follow from 7130.
	/// </summary>
	[System.ComponentModel.Description("")]
	ECRC_GUILD_PARTICIPATE_ACTIVITY,
	/// <summary>
	/// ���չ������ܵ��������þ�
	/// </summary>
	[System.ComponentModel.Description("���չ������ܵ��������þ�")]
	ECRC_BUY_SKILL_POINT_TIMES_NOT_ENOUGH,
	/// <summary>
	/// �������þ�������ȴ�������þ�
	/// </summary>
	[System.ComponentModel.Description("�������þ�������ȴ�������þ�")]
	ECRC_RESET_ARENA_CD_TIMES_NOT_ENOUGH,
	/// <summary>
	/// ����Ǯׯʹ�ô�������
	/// </summary>
	[System.ComponentModel.Description("����Ǯׯʹ�ô�������")]
	ECRC_DIANJIN_NOT_ENOUGH,
	/// <summary>
	/// ���ɹ��\u05F5㲻��
	/// </summary>
	[System.ComponentModel.Description("���ɹ��\u05F5㲻��")]
	ECRC_CONTRIBUTION_NOT_ENOUGH,
	/// <summary>
	/// û�иñ���
	/// </summary>
	[System.ComponentModel.Description("û�иñ���")]
	ECRC_CAMPAIGN_NO_BAO_BOX,
	/// <summary>
	/// ǰ�汦�仹û����
	/// </summary>
	[System.ComponentModel.Description("ǰ�汦�仹û����")]
	ECRC_CAMPAIGN_NOT_OPEN_PRE_BAO_BOX,
	/// <summary>
	/// ���Ѵ\uDABE\uDEB1���
	/// </summary>
	[System.ComponentModel.Description("���Ѵ\uDABE\uDEB1���")]
	ECRC_CAMPAIGN_HAS_OPENED_BAO_BOX,
	//vip�ȼ�����
	[System.ComponentModel.Description("vip�ȼ�����")]
	ECRC_VIP_LEVEL_NOT_ENOUGH,
	//������ǩ��
	[System.ComponentModel.Description("������ǩ��")]
	ECRC_TODAY_SIGNED,
	//�ѹ���������
	[System.ComponentModel.Description("�ѹ���������")]
	ECRC_ALREADY_BUY_THE_PACKAGE,
	//����ȡ
	[System.ComponentModel.Description("����ȡ")]
	ECRC_ALREADY_RECEIVE,
	//��ֵ��������
	[System.ComponentModel.Description("��ֵ��������")]
	ECRC_NOT_ENOUGH_CHARGE,
	//VIP�ȼ�����
	[System.ComponentModel.Description("VIP�ȼ�����")]
	ECRC_VIP_LEVEL_ERROR,
	//ɨ�����ô����Ѿ�ʹ����
	[System.ComponentModel.Description("ɨ�����ô����Ѿ�ʹ����")]
	ECRC_RESET_SAO_DANG_COUNT_ERROR,
	//ϵͳδ����
	[System.ComponentModel.Description("ϵͳδ����")]
	ECRC_SYSTEM_NOT_OPEN,
	//Ӣ�۵ȼ�����
	[System.ComponentModel.Description("Ӣ�۵ȼ�����")]
	ECRC_HERO_LEVEL_FULL,
	//װ���ȼ�����
	[System.ComponentModel.Description("װ���ȼ�����")]
	ECRC_EQUIP_LEVEL_FULL,

	//���ҵȼ�����
	[System.ComponentModel.Description("���ҵȼ�����")]
	ECRC_ENTER_SCENE_LEVEL_ERROR,
	//û��Ӣ��
	[System.ComponentModel.Description("û��Ӣ��")]
	ECRC_ENTER_SCENE_HERO_ERROR,
	//���µ�¼����ȡ
	[System.ComponentModel.Description("���µ�¼����ȡ")]
	ECRC_RELOGIN_RECEIVE,
	//�һ����Ƿ�
	[System.ComponentModel.Description("�һ����Ƿ�")]
	ECRC_NEWBIE_CARD_INVALID,
	//�һ���ʹ�ù�
	[System.ComponentModel.Description("�һ���ʹ�ù�")]
	ECRC_NEWBIE_CARD_USED,
    //�һ����ѹ���
	[System.ComponentModel.Description("�һ����ѹ���")]
	ECRC_NEWBIE_CARD_OUT_OF_DATE,
    //�һ���������
	[System.ComponentModel.Description("�һ���������")]
	ECRC_NEWBIE_CARD_LIMIT,
    //���նһ���������
	[System.ComponentModel.Description("���նһ���������")]
	ECRC_NEWBIE_CARD_LIMIT_TODAY,
    //�һ������ʹ���
	[System.ComponentModel.Description("�һ������ʹ���")]
	ECRC_NEWBIE_CARD_GIFT_TYPE_INVALID,
    /// <summary>
    /// Value 7156, the last of the NEWBIE_CARD codes, which begin with ECRC_NEWBIE_CARD_INVALID at
    /// 7150.
    /// </summary>
    [System.ComponentModel.Description("")]
	ECRC_NEWBIE_CARD_INVALID_OS,
    //û�л��ø�Ӣ��
    [System.ComponentModel.Description("û�л��ø�Ӣ��")]
    ECRC_NO_SUCH_HERO,
    //���������д���
    [System.ComponentModel.Description("���������д���")]
    ECRC_INHERIT_NOT_ALLOW,
    //��ǰ��������
    [System.ComponentModel.Description("��ǰ��������")]
    ECRC_TOWERS_NO_NEED_RESET,
    //������Ч
    [System.ComponentModel.Description("������Ч")]
    ECRC_TOWERS_INVALID_RESET,
    //����ÿ�����ô���
    [System.ComponentModel.Description("����ÿ�����ô���")]
    ECRC_TOWERS_OVER_RESET,
    //�Ѵ��ٲ������߲�
    [System.ComponentModel.Description("�Ѵ��ٲ������߲�")]
    ECRC_TOWERS_REACH_TOP,
    //��Ч��ID
    [System.ComponentModel.Description("")]
    ECRC_TOWERS_INVALID_MAP_ID,
    //�������ǲ���
    [System.ComponentModel.Description("�������ǲ���")]
    ECRC_TOWERS_NOT_ENOUGH_STARS,
    //��Ч�Ĺ���ѡ��
    [System.ComponentModel.Description("��Ч�Ĺ���ѡ��")]
    ECRC_TOWERS_INVALID_BUFF_INDEX,
    //��Ч�ı����ȼ�
    [System.ComponentModel.Description("��Ч�ı����ȼ�")]
    ECRC_TOWERS_INVALID_BOX_LEVEL,
    //�����ظ���ȡ����
    [System.ComponentModel.Description("�����ظ���ȡ����")]
    ECRC_TOWERS_DUPLICATE_BOX,
    //����������BUFF����
    [System.ComponentModel.Description("����������BUFF����")]
    ECRC_TOWERS_INCORRECT_BUFF_LIST,
    /// <summary>
    /// Value 7169. The TOWERS codes run from 7159 to 7184 without any pin, so their numbers depend
    /// on every member between 7101 and here keeping its place.
    /// </summary>
    [System.ComponentModel.Description("")]
    ECRC_TOWERS_NO_AWARD_CONFIG,
    //��ǰ���Ѿ�������buff
    [System.ComponentModel.Description("��ǰ���Ѿ�������buff")]
    ECRC_TOWERS_ALREADY_BUY_BUFF,
    //���ô��������÷������ò�һ��
    [System.ComponentModel.Description("���ô��������÷������ò�һ��")]
    ECRC_TOWERS_NO_MATCH,
    //�ٲ����д���������ʧ��
    [System.ComponentModel.Description("�ٲ����д���������ʧ��")]
    ECRC_TOWERS_CREATE_DROP_FAILED,
    //û�е�ǰ����������Ϣ
    [System.ComponentModel.Description("")]
    ECRC_TOWERS_NO_CURRENT_RANK,
    //�Ⱦ�����������ս��战��
    [System.ComponentModel.Description("��Ծ�˲�����ս������")]
    ECRC_TOWERS_LOW_FIGHTING_GRADE,
    //�븺�������ֱ���ս
    [System.ComponentModel.Description("")]
    ECRC_TOWERS_CAN_NOT_CHALLENGE,
    //��Ч��DropID
    [System.ComponentModel.Description("��Ч��DropID")]
    ECRC_TOWERS_INVALID_DROP_ID,
    //�Ѿ�������ֱ�������߲�
    [System.ComponentModel.Description("�Ѿ�������ֱ�������߲�")]
    ECRC_TOWERS_ALREADY_WIN_TOP,
    //��Ч�Ĳ���
    [System.ComponentModel.Description("��Ч��")]
    ECRC_TOWERS_INVALID_LAYER,
    //��ǰ�����㲻��ɨ��
    [System.ComponentModel.Description("��ǰ����ɨ��")]
    ECRC_TOWERS_CAN_NOT_SAO_DANG,
    //�������õĲ��Ǹ���������
    [System.ComponentModel.Description("")]
    ECRC_TOWERS_NOT_FOR_THE_FIRST,
    //����ѡ����Valueΰ0
    [System.ComponentModel.Description("")]
    ECRC_TOWERS_CAN_NOT_SYSTEM_CHOOSE,
    //����ѡ����Value�ѱ�ʹ��
    [System.ComponentModel.Description("")]
    ECRC_TOWERS_ALREADY_USE_SYSTEM_CHOOSE,
    //û��ʣ���ɨ������
    [System.ComponentModel.Description("û��ɨ��������")]
    ECRC_TOWERS_NOT_SAO_DANG_CHANCE,
    //��һ����ɨ����û�й���ɹ���BUFF
    [System.ComponentModel.Description("��һ��û�гɹ���������")]
    ECRC_TOWERS_NOT_BUY_ATTR_SUCCESSFUL,
    //����ֻ�ܹ���һ��
    [System.ComponentModel.Description("����ֻ�ܹ���һ��")]
    ECRC_FUND_ONLY_ONCE,
    //�б������ȼ�����
    [System.ComponentModel.Description("������ȡ�����ȼ�����")]
    ECRC_FUND_LEVEL_NOT_ENGOUTH,
    //�������ظ���ȡ
    [System.ComponentModel.Description("�������������ظ���ȡ")]
    ECRC_FUND_ALREADY_GET_PRIZE,
    //ȫ�������ظ���ȡ
    [System.ComponentModel.Description("ȫ�����������ظ���ȡ")]
    ECRC_FUND_ALREADY_GET_WELFARE,
    //������������������ȡ��Ϣ
    [System.ComponentModel.Description("����������������������ȡ�ø���")]
    ECRC_FUND_NOT_ENOUGH_PEOPLE,
    //�б��²�����Ϣ
    [System.ComponentModel.Description("ȱ�ٸ�ȫ������������")]
    ECRC_FUND_NO_WELFARE_CONFIG,
    //δ����
    [System.ComponentModel.Description("����δ����")]
    ECRC_FUND_NOT_BUY,
    //VIP�ȼ�����
    [System.ComponentModel.Description("������������vip�ȼ�����")]
    ECRC_FUND_LOW_VIP_LEVEL,
    //�һ�ֵ����
    [System.ComponentModel.Description("�һ�ֵ����")]
    ECRC_EXCHANGE_VALUE_NOT_ENOUGH,
    //��Ծ�Ȳ���
    [System.ComponentModel.Description("��Ծ�Ȳ���")]
    ECRC_ACTIVITY_NOT_ENOUGH,
    //�Ѿ������õȼ�VIP����
    [System.ComponentModel.Description("�Ѿ������õȼ�VIP����")]
    ECRC_HAS_BUY_VIP_PACKAGE,
    //�����Ƿ�
    [System.ComponentModel.Description("�����Ƿ�")]
    ECRC_VIP_PACKAGE_ERROR,
    //��û����ֵ����
    [System.ComponentModel.Description("��û����ֵ����")]
    ECRC_CHAGE_PACKAGE_NOT_ENOUGH,
    //�Ѿ���ȡ�׳�����
    [System.ComponentModel.Description("�Ѿ���ȡ�׳�����")]
    ECRC_HAS_GAVE_CHAGE_PACKAGE,
    //�ۼƳ�ֵ����
    [System.ComponentModel.Description("�ۼƳ�ֵ����")]
    ECRC_SUM_CHARGE_YUAN_BAO_COUNT,
    //�Ѿ���ȡ������
    [System.ComponentModel.Description("�Ѿ���ȡ������")]
    ECRC_HAS_GAVE_SUM_CHARGE_PACKAGE,
    //û�и�����
    [System.ComponentModel.Description("û�и�����")]
    ECRC_NO_SUM_PACKAGE,

    //�¿�����
    [System.ComponentModel.Description("�¿�����")]
    ECRC_MONTH_CARD_EXPIRE,
    //�¿������Ѿ���ȡ
    [System.ComponentModel.Description("�¿������Ѿ���ȡ")]
    ECRC_MONTH_CARD_TODAY_USED,
    //���������Ѿ���ȡ
    [System.ComponentModel.Description("�����������Ѿ���ȡ")]
    ECRC_FOREVER_CARD_TODAY_USED,
	//���ڶ�����
	[System.ComponentModel.Description("���ڶ�����")]
	ECRC_GUILD_NOT_IN_GROUP,
	//�Ѿ��ڶ�����
	[System.ComponentModel.Description("�Ѿ��ڶ�����")]
	ECRC_GUILD_IN_GROUP,
	//���鲻����
	[System.ComponentModel.Description("���鲻����")]
	ECRC_GUILD_GROUP_NOT_EXIST,
    //���ǹ�������
    [System.ComponentModel.Description("���ǹ�������")]
    ECRC_GUILD_GROUP_NOT_PUBLIC,
	//��������
	[System.ComponentModel.Description("��������")]
	ECRC_GUILD_GROUP_FULL,
	//�����Ƕӳ�
	[System.ComponentModel.Description("�����Ƕӳ�")]
	ECRC_GUILD_NOT_GROUP_LEADER,
	//30������
	[System.ComponentModel.Description("30�����ϲ��ܴ�������")]
	ECRC_GUILD_GROUP_LEVEL_TOO_LOW,
	//�Է�������
	[System.ComponentModel.Description("�Է�������")]
	ECRC_GUILD_INVITEE_NOT_ONLINE,
	//�����ѻ���
	[System.ComponentModel.Description("�����ѻ���")]
	ECRC_GUILD_ALREADY_DEFENSE,
	//����ֻ����������һ��			
	[System.ComponentModel.Description("���첻�ܵ�����ս")]
	ECRC_GUILD_CANOT_SINGLE_CHALLENGE_TODAY,
	//���첻��������
	[System.ComponentModel.Description("ֻ����������������ս")]
	ECRC_GUILD_CANOT_GROUP_CHALLENGE_TODAY,
	//�������żײ�ȫ׼��
	[System.ComponentModel.Description("")]
	ECRC_GUILD_NOT_ALL_READY,
	//û����������
	[System.ComponentModel.Description("û�м�������")]
	ECRC_GUILD_NOT_IN_GUILD,
	//ְλ���ܴ�����������
	[System.ComponentModel.Description("��������ְλ���ܴ�����������")]
	ECRC_GUILD_MEMBER_CANNOT_CREATE_PRIVATE_GROUP,
	//û�д�Ӣ��
	[System.ComponentModel.Description("û�д�Ӣ��")]
	ECRC_GUILD_NO_SUCH_HERO,
    //����������Ա�ſ�����ս
    [System.ComponentModel.Description("����������Ա����������ս")]
    ECRC_GUILD_GROUP_NOT_FULL,
	//��������ս
	[System.ComponentModel.Description("����������ս")]
	ECRC_GUILD_GROUP_CHALLENGING,
	//�Ѿ���ս
	[System.ComponentModel.Description("�Ѿ���սͨ��")]
	ECRC_GUILD_GROUP_CHALLENGED,
	//ȫ�����겻����
	[System.ComponentModel.Description("")]
	ECRC_GUILD_NOT_ALL_IN_HOME,
	//�����Ѿ�����
	[System.ComponentModel.Description("���������Ѿ�����")]
	ECRC_GUILD_GROUP_NAME_EXIST,
	//����Ϊ��
	[System.ComponentModel.Description("�������ֲ���Ϊ��")]
	ECRC_GUILD_GROUP_NAME_EMPTY,
	//�����Ѿ�����
	[System.ComponentModel.Description("���������Ѿ�����")]
	ECRC_GUILD_COLLECTION_NAME_EXIST,
	//����Ϊ��
	[System.ComponentModel.Description("�������ֲ���Ϊ��")]
	ECRC_GUILD_COLLECTION_NAME_EMPTY,
	//�Ѿ��ڶ�����
	[System.ComponentModel.Description("�Ѿ��ڶ�����")]
	ECRC_GUILD_ALREADY_IN_COLLECTION,
	//û���ڶ�����
	[System.ComponentModel.Description("û���ڶ�����")]
	ECRC_GUILD_NOT_IN_COLLECTION,
	//���鲻����
	[System.ComponentModel.Description("���鲻����")]
	ECRC_GUILD_COLLECTION_NOT_EXIST,
	//��������
	[System.ComponentModel.Description("��������")]
	ECRC_GUILD_COLLECTION_FULL,
	//�����Ƕӳ�
	[System.ComponentModel.Description("�����Ƕӳ�")]
	ECRC_GUILD_COLLECTION_NOT_LEADER,
	//��Ա������
	[System.ComponentModel.Description("��Ա������")]
	ECRC_GUILD_COLLECTION_MEMBER_NOT_EXIST,
	//�Է�������
	[System.ComponentModel.Description("�Է�������")]
	ECRC_GUILD_COLLECTION_NOT_ONLINE,
	//���������б���
	[System.ComponentModel.Description("���������б���")]
	ECRC_GUILD_NOT_IN_INVITE_LIST,
	//��������û�п���
	[System.ComponentModel.Description("��������û�п���")]
	ECRC_GUILD_DEFEND_KAIFENG_NOT_OPEN,
	//����������ͼ������
	[System.ComponentModel.Description("����������ͼ������")]
	ECRC_GUILD_DEFEND_KAIFENG_NO_MAP,
	//���ǹ������ֲ���˽�еļ���
	[System.ComponentModel.Description("���ǹ�������")]
	ECRC_GUILD_COLLECTION_NOT_PUBLIC,
	//���⽱������ȡ
	[System.ComponentModel.Description("���⽱������ȡ")]
	ECRC_GUILD_GOT_SPECIAL_REWARD,
	//δ����
	[System.ComponentModel.Description("δ����")]
	ECRC_GUILD_KAIFENG_NOT_DEFEND,
	//������������������
	[System.ComponentModel.Description("������������������")]
	ECRC_GUILD_TOO_MANY_VICE_LEADER,
	/// <summary>
	/// Value 7242, counted through the guild group and collection codes that start at
	/// ECRC_GUILD_NOT_IN_GROUP (7205).
	/// </summary>
	[System.ComponentModel.Description("")]
	ECRC_GUILD_INVITEE_NOT_IN_GUILD,
	[System.ComponentModel.Description("��������ƥ��")]
	ECRC_GUILD_KAIFENG_MATCHING,
	[System.ComponentModel.Description("���ɵȼ�̫��")]
	ECRC_GUILD_KAIFENG_LEVEL_TOO_LOW,
	/// <summary>
	/// Value 7245. It is distinct from ECRC_GUILD_LEAVE_GUILD_TODAY (7124).
	/// </summary>
	[System.ComponentModel.Description("�����뿪����")]
	ECRC_LEAVE_GUILD_TODAY,
	[System.ComponentModel.Description("ֻ��һ����Ա��ʱ�����ܽ�ɢ����")]
	ECRC_GUILD_DISMISS_ONE_MEMBER,
	[System.ComponentModel.Description("")]
	ECRC_GUILD_SEND_MAIL_EXCEED_MAX_LIMIT,
	//�û���������
	[System.ComponentModel.Description("�ʼ������������ݹ���")]
	ECRC_GUILD_MAIL_TOO_LONG,
	/// <summary>
	/// Value 7249, after ECRC_GUILD_MAIL_TOO_LONG (7248).
	/// </summary>
	[System.ComponentModel.Description("����cd��")]
	ECRC_MAP_COOL_DOWN_TIME,
	[System.ComponentModel.Description("ս������")]
	ECRC_MAP_BATTLE_ERROR,
    /// <summary>
    /// Value 7251, the first TIANTI code. That group runs to 7257, and one more member,
    /// ECRC_TIANTI_NO_HERO, sits apart at 7289.
    /// </summary>
    [System.ComponentModel.Description("������������û��ʼ")]
    ECRC_TIANTI_NO_SEASON,
    [System.ComponentModel.Description("������������û���\u2FEA��")]
    ECRC_TIANTI_NOT_OPEN,
    [System.ComponentModel.Description("Ӣ���б���")]
    ECRC_TIANTI_SET_HERO_LIST_NO_HERO,
    [System.ComponentModel.Description("Ӣ���б�̫��")]
    ECRC_TIANTI_SET_HERO_LIST_TOO_MANY_HERO,
    [System.ComponentModel.Description("Ӣ�۲�����")]
    ECRC_TIANTI_SET_HERO_LIST_HERO_ERROR,
    [System.ComponentModel.Description("")]
    ECRC_TIANTI_APPLY_QUEUE_NO_HERO,
    [System.ComponentModel.Description("��սӢ�۴���")]
    ECRC_TIANTI_APPLY_QUEUE_HERO_ERROR,
    /// <summary>
    /// Value 7258, followed by ECRC_CANT_AUTO_SKILL_LEVELUP at 7259.
    /// </summary>
    [System.ComponentModel.Description("û�п�������ѧ")]
    ECRC_CANT_AUTO_ADD_KUNGFU,
    [System.ComponentModel.Description("û�п���������")]
    ECRC_CANT_AUTO_SKILL_LEVELUP,
	//////////////////////////�����//////////////////////////
	[System.ComponentModel.Description("���������ڱ���ս")]
	ECRC_ARENA_IN_BATTLE,
	/// <summary>
	/// Value 7261. Its description string matches those of ECRC_TARGET_NOT_ONLINE (7288) and
	/// ECRC_GUILD_COLLECTION_NOT_ONLINE (7234) character for character.
	/// </summary>
	[System.ComponentModel.Description("�Է�������")]
	ECRC_OBJECT_NOT_ONLINE,
	[System.ComponentModel.Description("")]
	ECRC_OBJECT_FORBID_TALK_ALREADY,
	/// <summary>
	/// Value 7263, one below the next pin, ECRC_NO_FORBID_TALK_RIGHT = 7264, which equals the
	/// implicit count. Adding an implicit member anywhere between 7101 and this line would make
	/// this member 7264 as well.
	/// </summary>
	[System.ComponentModel.Description("")]
	ECRC_OBJECT_VIP_LEVEL_HIGHER,
	//������������û�н���Ȩ��
	[System.ComponentModel.Description("������������û�н���Ȩ��")]
	ECRC_NO_FORBID_TALK_RIGHT = 7264,
	//�����������5��
	[System.ComponentModel.Description("���������Դ���������, �賿5������")]
	ECRC_FORBID_COUNT_FINISH,
	//�����������Cd��
	[System.ComponentModel.Description("����CD�У����Ժ�����")]
	ECRC_FORBID_TALK_CD,
	[System.ComponentModel.Description("")]
	ECRC_FORBID_TALK_EXCEED_LIMIT,
	/// <summary>
	/// Value 7268. Its description holds printf-style placeholders in the order %d, %s, %d,
	/// together with bracketed colour and bold tags. These are not .NET composite format items, so
	/// string.Format leaves them untouched, and the caller has to substitute the three values in
	/// that order.
	/// </summary>
	[System.ComponentModel.Description("���� [ff0000][b]����%d[/b][-] [ffff00][b]%s[/b][-] ���ԣ����� %d ���ӽ���")]
	ECRC_FORBID_TALK_BY_PLAYER,
	[System.ComponentModel.Description("")]
	ECRC_FORBID_TALK_REMOVE,
	/// <summary>
	/// Value 7270, the first GUILD_BOSS code. That run ends at ECRC_GUILD_BOSS_LEVEL_TOO_LOW
	/// (7278).
	/// </summary>
	[System.ComponentModel.Description("Bossδ����ɱ")]
	ECRC_GUILD_BOSS_NOT_DEAD,
	[System.ComponentModel.Description("�����Ѿ���ȡ")]
	ECRC_GUILD_BOSS_REWARD_TAKEN,
	[System.ComponentModel.Description("Boss�Ѿ�����ɱ")]
	ECRC_GUILD_BOSS_IS_DEAD,
	[System.ComponentModel.Description("Ӣ���Ѿ�������������Ӣ��")]
	ECRC_GUILD_BOSS_HERO_DEAD,
	[System.ComponentModel.Description("����Bossսû�п���")]
	ECRC_GUILD_BOSS_NOT_OPEN,
	[System.ComponentModel.Description("����Bossû��ˢ��")]
	ECRC_GUILD_BOSS_NOT_REFRESH,
	[System.ComponentModel.Description("����Bossû�г�ʼ��")]
	ECRC_GUILD_BOSS_NOT_INIT,
	[System.ComponentModel.Description("����ǰ�ø��ֲſɿ���")]
	ECRC_GUILD_BOSS_NOT_ACTIVE,
	/// <summary>
	/// Value 7278, directly before ECRC_DAY_BUY_COUNT_NOT_ENOUGH, which is pinned to 7279 and again
	/// matches the implicit count.
	/// </summary>
	[System.ComponentModel.Description("���ɵȼ�̫��")]
	ECRC_GUILD_BOSS_LEVEL_TOO_LOW,
	//���չ������þ�
	[System.ComponentModel.Description("���չ����������þ�")]
	ECRC_DAY_BUY_COUNT_NOT_ENOUGH = 7279,
	//�Ѿ���ֵ���
	[System.ComponentModel.Description("�Ѿ���ֵ����")]
	ECRC_RETURN_YUANBAO_ALREADY,
	//����Ʒ���ջ���ʼ�
	[System.ComponentModel.Description("����Ʒδ���ɹ���ʱ��")]
	ECRC_SHOP_GOOD_CAN_NOT_BUY,
	/// <summary>
	/// Value 7282.
	/// </summary>
	[System.ComponentModel.Description("���ֲ���Ϊ��")]
	ECRC_NAME_CAN_NOT_BE_EMPTY,
	[System.ComponentModel.Description("7�콱������ʱ��δ��")]
	ECRC_7_DAY_HONG_BAO_TIME_ERROR,
	[System.ComponentModel.Description("")]
	ECRC_GIVE_SPEND_YUAN_BAO_FESTIVAL_PACKAGE_TIME_ERROR,
	/// <summary>
	/// Value 7285. Its description string is identical to that of
	/// ECRC_HAS_GIVE_7_DAY_HONG_BAO_TIME_ERROR (7287), so the two outcomes can only be told apart
	/// by value.
	/// </summary>
	[System.ComponentModel.Description("�Ѿ���ȡ")]
	ECRC_HAS_GIVE_SPEND_YUAN_BAO_FESTIVAL_PACKAGE,
	[System.ComponentModel.Description("����Ԫ������")]
	ECRC_GIVE_SPEND_YUAN_BAO_FESTIVAL_PACKAGE_YUANBAO_ERROR,
	
	/// <summary>
	/// Value 7287.
	/// </summary>
	[System.ComponentModel.Description("�Ѿ���ȡ")]
	ECRC_HAS_GIVE_7_DAY_HONG_BAO_TIME_ERROR,
    //�Է�������
	[System.ComponentModel.Description("�Է�������")]
	ECRC_TARGET_NOT_ONLINE,
	[System.ComponentModel.Description("")]
	ECRC_TIANTI_NO_HERO,
	/// <summary>
	/// Value 7290. Its description and the one on ECRC_TARGET_LEVEL_TOO_LOW (7291) both embed the
	/// number 18 as literal text, so changing that limit elsewhere does not update these messages.
	/// </summary>
	[System.ComponentModel.Description("18�����ϲſ����д�")]
	ECRC_SELF_LEVEL_TOO_LOW,
	[System.ComponentModel.Description("ֻ������18�����ϵ��д�")]
	ECRC_TARGET_LEVEL_TOO_LOW,
	[System.ComponentModel.Description("�Է�����ս���У����������д���")]
	ECRC_TARGET_IS_FIGHTING,
	[System.ComponentModel.Description("�Է�ȡ�����д�����")]
	ECRC_TARGET_CANCEL_INVITE,
	[System.ComponentModel.Description("�д���ȴ�У���ʣ������")]
	ECRC_INVITE_FIGHT_CD,
	/// <summary>
	/// Value 7295, the last and highest member. A new member appended after it without an explicit
	/// value becomes 7296. That is the one place where an implicit addition shifts no existing
	/// value and collides with none.
	/// </summary>
	[System.ComponentModel.Description("")]
    ECRC_CAN_NOT_PLAY_ARENA,
}

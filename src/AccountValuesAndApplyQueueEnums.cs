/*
 * Defines two integer-backed enums whose members carry a Description attribute, text that code can
 * read through reflection alongside each fixed numeric value.
 */
using System.ComponentModel;

public enum EAccountValuesType
{
    [Description("��Чֵ,EAccountValuesType����ֵ���ͣ�ECurrencyType���̵��Ļ�������")]
    VALUESTYPE_NONE                 = 0,

    [Description("����")]
    VALUESTYPE_GOLD                 = 1,

    [Description("Ԫ��")]
    VALUESTYPE_YUANBAO              = 2,

    [Description("����")]
    VALUESTYPE_TILI                 = 3,

    [Description("����")]
    VALUESTYPE_EXP                  = 4,

    [Description("���ҵȼ�")]
    VALUESTYPE_PLAYERLEVEL          = 5,

    [Description("������������")]
    VALUESTYPE_BUYTILICOUNT         = 6,

    [Description("��������")]
    VALUESTYPE_JINGJIBI             = 7,

    [Description("Զ����")]
    VALUESTYPE_YUANZHENGBI          = 8,

    [Description("���ɱ�")]
    VALUESTYPE_BANGPAIBI            = 9,
}

public enum EApplyQueueReason
{
	[Description("��һ�μ���")]
	EAQR_FIRST = 0,
	
	[Description("���Ҿܾ������ؼ���")]
	EAQR_REJOIN_FOR_ROLE_REJECT = 1,

	[Description("������ʱ��������")]
	EAQR_REJOIN_CROSS_FOR_LOCAL_TIME_OUT = 2,
}

/*
 * Declares engine enums for statement kinds, control-flow outcomes, log levels, operators,
 * protocol and RPC flags, and header read progress, plus a delegate that creates objects for a
 * cache.
 */
namespace OBBENOR
{
    /// <summary>
    /// Returns object, so callers cast the result to the type they cache.
    /// </summary>
    public delegate object CreateCacheObj();

    public enum ECtrlStatementType
    {
        ECST_GENERNAL       = 0,
        ECST_RETURN         = 1,
        ECST_BREAK          = 2,
        ECST_CONTINUE       = 3,
        ECST_SWITCHSTATE    = 4,
        ECST_SYNCSLEEP      = 5,
        ECST_ASYNCSLEEP     = 6,
        ECST_SYNCWAIT       = 7,
        ECST_ASYNCWAIT      = 8,
        /// <summary>
        /// ECST_TOTAL is 9, which equals the number of members before it (0 to 8).
        /// </summary>
        ECST_TOTAL          = 9,
    }

    /// <summary>
    /// The DBG, INF, WRN and CRI levels are 1, 2, 4 and 8, each a distinct bit; ELL_COUNT is 9,
    /// which is neither the member count nor one past the largest value.
    /// </summary>
    public enum ELogLevel
    {
        ELL_BEGIN   = 0,
        ELL_DBG     = 1,
        ELL_INF     = 2,
        ELL_WRN     = 4,
        ELL_CRI     = 8,
        ELL_COUNT   = 9,
    }

    public enum ELogType
    {
        ELType_COMMON = 1,
    }

    public enum EOperatorID
    {
        EO_INVALID          = 0,
        EO_ADD              = 1,
        EO_SUB              = 2,
        EO_MULTIPLY         = 3,
        EO_DIV              = 4,
        EO_MOD              = 5,
        EO_AND              = 6,
        EO_OR               = 7,
        EO_NOT              = 8,
        EO_GREATER          = 9,
        EO_GREATER_OR_EQUAL = 10,
        EO_LESS             = 11,
        EO_LESS_OR_EQUAL    = 12,
        EO_EQUAL            = 13,
        EO_NOT_EQUAL        = 14,
        EO_ASSIGN           = 15,
        /// <summary>
        /// EO_COUNT is 16, which equals the number of members before it, EO_INVALID included.
        /// </summary>
        EO_COUNT            = 16,
    }

    internal enum EProtocolFlag
    {
        /// <summary>
        /// EPF_CAN_SEND and EPF_CAN_RECV are the distinct bits 1 and 2.
        /// </summary>
        EPF_INVALID     = 0,
        EPF_CAN_SEND    = 1,
        EPF_CAN_RECV    = 2,
    }

    internal enum EReadHeader
    {
        ERH_UNREAD      = 0,
        ERH_READING     = 1,
        ERH_READED      = 2,
    }

    internal enum ERpcFlag
    {
        ERF_INVALID     = 0,
        ERF_CLIENT      = 1,
        ERF_SERVER      = 2,
    }

    public enum EStatementType
    {
        EST_EXP         = 0,
        EST_IF          = 1,
        EST_WHILE       = 2,
        EST_ACTION      = 3,
        EST_CONDITION   = 4,
        /// <summary>
        /// EST_TOTAL is 5, which equals the number of statement kinds before it.
        /// </summary>
        EST_TOTAL       = 5,
    }
}

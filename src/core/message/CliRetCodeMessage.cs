

/*
 * Carries a client return code as a dispatcher message and reports whether that code means
 * success.
 */
namespace core.message
{
    public class CliRetCodeMessage : Message
    {
        ECliRetCode m_eCliRetCode;
        public CliRetCodeMessage(MessageType eType, ECliRetCode eCliRetCode) :
            base(eType)
        {
            m_eCliRetCode = eCliRetCode;
        }

        public ECliRetCode Code
        {
            get
            {
                return m_eCliRetCode;
            }
        }

        /// <summary>
        /// Only ECRC_SUCCESS counts; every other code returns false.
        /// </summary>
        public bool IsSuccess()
        {
            return m_eCliRetCode == ECliRetCode.ECRC_SUCCESS;
        }
    }
}

namespace OBBENOR
{
    /// <summary>
    /// What a link was opened with, kept per link so a dropped session can reconnect the same way.
    /// </summary>
    public class CConnectReqInfo
    {
        public uint m_dwIP;
        public ushort m_wPort;
        public uint m_dwMsecTimerOut;
        public bool m_bCompress;
        public bool m_bEncrypt;
        public COctets m_oEncryptKey;
    }
}

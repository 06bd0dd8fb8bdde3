using System.Text;
using OBBENOR;
using Xunit;

public class SecurityTests
{
    private static ARCFourSecurity _Rc4(string strKey)
    {
        COctets oKey = new COctets();
        oKey.PushBack(Encoding.ASCII.GetBytes(strKey));
        ARCFourSecurity oRc4 = new ARCFourSecurity();
        oRc4.SetParameter(oKey);
        return oRc4;
    }

    [Fact]
    public void Rc4KeystreamIsContinuousAcrossUpdates()
    {
        // The published RC4 vector for key "Key" and text "Plaintext", fed in two pieces as the
        // frames of one connection are.
        byte[] pData = Encoding.ASCII.GetBytes("Plaintext");
        ARCFourSecurity oRc4 = _Rc4("Key");
        oRc4.Update(pData, 0, 4);
        oRc4.Update(pData, 4, 5);
        Assert.Equal(new byte[] { 0xBB, 0xF3, 0x16, 0xE8, 0xD9, 0x40, 0xAF, 0x0A, 0xD3 }, pData);
    }
}

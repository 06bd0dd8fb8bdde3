using System;
using OBBENOR;
using Xunit;

public class OctetsStreamTests
{
    [Fact]
    public void ShortDataThrowsOnUnMarshal()
    {
        COctetsStream os = new COctetsStream();
        os.Marshal((ushort)7);
        uint dw = 0;
        Assert.ThrowsAny<Exception>(() => os.UnMarshal(ref dw));
    }
}

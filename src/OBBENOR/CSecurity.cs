/*
 * Abstract base for transforms fed data as COctets or byte ranges. Setting and getting parameters
 * do nothing by default, and Final returns its argument unchanged.
 */
namespace OBBENOR
{
    abstract public class CSecurity
    {
        abstract public COctets Update(ref COctets o);
        abstract public void Update(byte[] pData, uint dwBeginIndex, uint dwLen);
        abstract public void Update(byte[] pData, uint dwLen);
        virtual public void SetParameter(COctets o)
        { }

        virtual public void GetParameter(ref COctets o)
        { }

        virtual public COctets Final(ref COctets o)
        {
            return o;
        }
    }
}

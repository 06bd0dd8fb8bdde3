/// <summary>
/// Exposes a single shared instance; the private constructor prevents creating others.
/// </summary>
public class ResVersion
{
    private  ResVersion() { }
    public static readonly ResVersion Instance = new ResVersion();
}

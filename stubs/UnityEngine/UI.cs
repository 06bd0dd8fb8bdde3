// Stands in for the namespace UnityEngine.UI (Unity's uGUI). Two game files import it but use
// nothing from it; the namespace only has to exist.
namespace UnityEngine.UI
{
    internal static class NamespaceAnchor
    {
    }
}

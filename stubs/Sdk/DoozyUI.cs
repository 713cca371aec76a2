// Stand-in for the DoozyUI namespace: imported by the scripts, nothing in it is used.
namespace DoozyUI
{
    internal static class NamespaceMarker { }
}

// Stand-in for the HOTween (Holoville.HOTween) namespace: imported by the scripts, nothing in it is used.
namespace Holoville.HOTween
{
    internal static class NamespaceMarker { }
}

// Stand-in for the Tweenables (Tweenables.Primitives) namespace: imported by the scripts, nothing in it is used.
namespace Tweenables.Primitives
{
    internal static class NamespaceMarker { }
}

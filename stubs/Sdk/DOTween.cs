// Stand-in for the DOTween (DG.Tweening) namespace: imported by the scripts, nothing in it is used.
namespace DG.Tweening
{
    internal static class NamespaceMarker { }
}

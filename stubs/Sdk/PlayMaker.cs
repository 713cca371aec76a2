// Stand-in for the PlayMaker (HutongGames.PlayMaker) namespace: imported by the scripts, nothing in it is used.
namespace HutongGames.PlayMaker
{
    internal static class NamespaceMarker { }
}

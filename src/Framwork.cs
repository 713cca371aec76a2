// The framework namespaces that some scripts import; nothing in them is used any more, so each
// holds only a marker type that lets the namespace be imported.
namespace Framwork
{
    internal static class FramworkMarker { }
}

namespace Framwork.Managers
{
    internal static class ManagersMarker { }
}

namespace Framwork.Serialization
{
    internal static class SerializationMarker { }
}

namespace Framwork.Tweening
{
    internal static class TweeningMarker { }
}

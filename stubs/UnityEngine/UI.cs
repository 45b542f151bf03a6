// Stands in for the Unity engine: the UnityEngine.UI namespace, which the game imports but whose
// types it does not use.
namespace UnityEngine.UI
{
    internal static class NamespaceMarker { }
}

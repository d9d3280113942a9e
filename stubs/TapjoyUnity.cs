// Stand-in for the Tapjoy Unity plugin: the game only imports its namespace, so this declares the namespace alone.
namespace TapjoyUnity
{
    internal static class Tapjoy { }
}

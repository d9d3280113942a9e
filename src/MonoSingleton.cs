/// <summary>
/// The menu and race scripts' name for the scene singleton; the same thing as
/// MonoSingleton_Networking, so both names share one instance per type.
/// </summary>
public class MonoSingleton<T> : MonoSingleton_Networking<T>
{
}

using System.Reflection;

namespace RenneVik;

public static class ObjectExtensions
{
    /// <summary>
    /// True for a sequence that is neither null nor empty.
    /// </summary>
    public static bool HasVal<T>(this IEnumerable<T> source) => source != null && source.Any();

    /// <summary>
    /// The member's [Description], else its name.
    /// </summary>
    public static string GetDescription<T>(this T value) where T : struct, System.Enum
    {
        var name = value.ToString();
        return typeof(T).GetField(name)?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? name;
    }
}

/// <summary>
/// Localised texts; this module ships one language, so the given text is the answer.
/// </summary>
public static class L
{
    public static string Get(string key, string text) => text;
}

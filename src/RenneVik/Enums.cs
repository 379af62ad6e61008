namespace RenneVik.Enums;

/// <summary>
/// State of a dump truck's GPS device; stored by its name.
/// </summary>
public class DeviceStatus : Enum
{
    public static readonly DeviceStatus Offline = new("Offline", "离线");
    public static readonly DeviceStatus Moving = new("Moving", "行驶");
    public static readonly DeviceStatus Stopped = new("Stopped", "静止");

    public DeviceStatus(string value, string text) : base(value, text)
    {
    }

    /// <summary>
    /// The shared instance with the given name, or null for none.
    /// </summary>
    public static DeviceStatus Parse(string value)
        => new[] { Offline, Moving, Stopped }.FirstOrDefault(s => s.Value == value);
}

/// <summary>
/// Kinds of work area; Comprehensive stands for an area's totals.
/// </summary>
public enum WorkAreaCategory
{
    [Description("综合")]
    Comprehensive = 0,
    取土 = 1,
    填土 = 2,
    弃土 = 3,
}

/// <summary>
/// Kinds of haul, named after the unloading area's kind.
/// </summary>
public enum TransportCategory
{
    填土 = WorkAreaCategory.填土,
    弃土 = WorkAreaCategory.弃土,
}

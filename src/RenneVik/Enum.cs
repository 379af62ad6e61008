namespace RenneVik;

/// <summary>
/// Base of the named constants (TableNames, DeviceStatus): a name and its display text.
/// </summary>
public abstract class Enum
{
    protected Enum(string value, string text)
    {
        Value = value;
        Text = text;
    }

    public string Value { get; }

    public string Text { get; }
}

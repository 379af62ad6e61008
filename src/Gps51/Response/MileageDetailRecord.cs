namespace RenneVik.Earthwork.Gps51.Response;

/// <summary>
/// One day of the GPS51 platform's reportmileagedetail.
/// </summary>
public class MileageDetailRecord
{
    /// <summary>
    /// The day, yyyy-MM-dd.
    /// </summary>
    public virtual string Statisticsday { get; set; }

    /// <summary>
    /// Distance driven that day, metres.
    /// </summary>
    public virtual double Totaldistance { get; set; }

    /// <summary>
    /// Time with the ignition on that day, milliseconds.
    /// </summary>
    public virtual long Totalacc { get; set; }
}

using RenneVik.Earthwork.Request;

namespace RenneVik.Earthwork.Gps51.Request;

/// <summary>
/// One position record of the GPS51 platform: an answer of lastposition and querytracks, and the
/// message that the platform forwards for a device.
/// </summary>
public class ForwardMessageRequest : IRequest
{
    /// <summary>
    /// Device id, the truck's GpsNo.
    /// </summary>
    public virtual string Deviceid { get; set; }

    /// <summary>
    /// Latitude.
    /// </summary>
    public virtual double Callat { get; set; }

    /// <summary>
    /// Longitude.
    /// </summary>
    public virtual double Callon { get; set; }

    /// <summary>
    /// Speed in m/h.
    /// </summary>
    public virtual double Speed { get; set; }

    /// <summary>
    /// Time of the record, Unix milliseconds.
    /// </summary>
    public virtual long Updatetime { get; set; }

    /// <summary>
    /// Oil in the tanks, litres.
    /// </summary>
    public virtual double Totaloil { get; set; }

    /// <summary>
    /// First tank sensor, 1/100 litre.
    /// </summary>
    public virtual int Ad0 { get; set; }

    /// <summary>
    /// Second tank sensor, 1/100 litre.
    /// </summary>
    public virtual int Ad1 { get; set; }
}

public static class ForwardMessageRequestExtensions
{
    /// <summary>
    /// The record as the truck's position for the truck log: its point (lon, lat) and its
    /// server-local time.
    /// </summary>
    public static SetTruckPositionRequest ToTruckPosition(this ForwardMessageRequest record, string truckKey) => new()
    {
        TruckKey = truckKey,
        Location = ObjectExtentions.factory.CreatePoint(new Coordinate(record.Callon, record.Callat)),
        Time = DateTimeOffset.FromUnixTimeMilliseconds(record.Updatetime).LocalDateTime,
    };
}

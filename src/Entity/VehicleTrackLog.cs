namespace RenneVik.Earthwork.Entity;

/// <summary>
/// 车辆行驶轨迹: one track point of a GPS device.
/// </summary>
public class VehicleTrackLog : IBaseId
{
    public long Id { get; set; }
    public string DeviceId { get; set; }
    public long StartTime { get; set; }
    public long EndTime { get; set; }
    public long UpdateTime { get; set; }
    public double Callat { get; set; }
    public double Callon { get; set; }
    public double Speed { get; set; }
    public int Ad0 { get; set; }
    public int Ad1 { get; set; }
}

/*
 * Holds one haul row, and Tracks goes to a PostGIS geometry column. The row has CreateTime and
 * CreateBy but no ModifyTime, ModifyBy or IsDeleted, so CrudService stamps only inserts and a
 * delete removes the row.
 */
namespace RenneVik.Earthwork.Entity;

/// <summary>
/// 土方运输日志: one haul from a loading area to an unloading area.
/// </summary>
public class HaulingLog : IBaseId
{
    public long Id { get; set; }
    public long TruckId { get; set; }
    public int Category { get; set; }
    public bool IsComfirm { get; set; }
    public long UpAreaId { get; set; }
    public string UpPosition { get; set; }
    public DateTime UpInTime { get; set; }
    public DateTime UpOutTime { get; set; }
    public long DownAreaId { get; set; }
    public string DownPosition { get; set; }
    public DateTime DownInTime { get; set; }
    public DateTime DownOutTime { get; set; }
    public long Duration { get; set; }
    public decimal Volume { get; set; }
    public bool IsValid { get; set; }
    public decimal Distance { get; set; }
    public decimal Totaloil { get; set; }
    /// <summary>
    /// A NetTopologySuite line in a geometry column; the Npgsql setup handles the X, Y, Z and M
    /// ordinates.
    /// </summary>
    public LineString Tracks { get; set; }
    public long OwnerId { get; set; }
    public long ProjectId { get; set; }
    public string Notes { get; set; }
    public long CreateBy { get; set; }
    public DateTime CreateTime { get; set; }
}

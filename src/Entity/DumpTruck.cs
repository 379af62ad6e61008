/*
 * Holds one dump truck row. CrudService stamps CreateTime and CreateBy on insert and ModifyTime
 * and ModifyBy on update, and fills OwnerId and ProjectId from the user when they are 0.
 * SoftDeleteAsync sets the three delete columns.
 */
using RenneVik.Enums;

namespace RenneVik.Earthwork.Entity;

/// <summary>
/// 土方车
/// </summary>
public class DumpTruck : IBaseId
{
    public long Id { get; set; }
    public string Number { get; set; }
    public string Photo { get; set; }
    public string AssetNo { get; set; }
    public string GpsNo { get; set; }
    public decimal CargoCapacity { get; set; }
    public DeviceStatus State { get; set; }
    public double Speed { get; set; }
    public string CurrentAddress { get; set; }
    public string CurrentPosition { get; set; }
    public decimal CurrentTotaloil { get; set; }
    public int Totaldistance { get; set; }
    public int Totalacc { get; set; }
    public long OwnerId { get; set; }
    public long ProjectId { get; set; }
    public bool IsDisabled { get; set; }
    public string Notes { get; set; }
    public long CreateBy { get; set; }
    public DateTime CreateTime { get; set; }
    public long ModifyBy { get; set; }
    public DateTime ModifyTime { get; set; }
    /// <summary>
    /// True hides the row from every query through the context's filter on IsDeleted.
    /// </summary>
    public bool IsDeleted { get; set; }
    public long DeleteBy { get; set; }
    public DateTime DeletedTime { get; set; }
}

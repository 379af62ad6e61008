/*
 * Holds one work area row, with FenceArea and Center in geometry columns. It has every column that
 * CrudService fills: inserts and updates are stamped, owner and project default to the user's, and
 * SoftDeleteAsync hides rows through the context's IsDeleted filter.
 */
namespace RenneVik.Earthwork.Entity;

/// <summary>
/// 作业面管理: a work area and its fence.
/// </summary>
public class WorkArea : IBaseId
{
    public long Id { get; set; }
    public string Name { get; set; }
    public Polygon FenceArea { get; set; }
    public Point Center { get; set; }
    public string Snapshot { get; set; }
    public int OutId { get; set; }
    public long OwnerId { get; set; }
    public long ProjectId { get; set; }
    public long AreaId { get; set; }
    public string AreaName { get; set; }
    public bool IsDisabled { get; set; }
    public bool IsDisabledStatistics { get; set; }
    public string Notes { get; set; }
    public long CreateBy { get; set; }
    public DateTime CreateTime { get; set; }
    public long ModifyBy { get; set; }
    public DateTime ModifyTime { get; set; }
    public bool IsDeleted { get; set; }
    public long DeleteBy { get; set; }
    public DateTime DeletedTime { get; set; }
}

/*
 * Holds one truck log row under EF Core's default table name, because the context gives it no
 * ToTable. It has both Create and Modify columns, so CrudService stamps inserts and updates; it
 * has no IsDeleted, so a delete removes the row.
 */
namespace RenneVik.Earthwork.Entity;

/// <summary>
/// 土方车工作日志: one stay of a truck in a work area.
/// </summary>
public class TruckLog : IBaseId
{
    public long Id { get; set; }
    public long TruckId { get; set; }
    public long AreaId { get; set; }
    public int Category { get; set; }
    public DateTime InTime { get; set; }
    public DateTime OutTime { get; set; }
    public bool IsValid { get; set; }
    public long OwnerId { get; set; }
    public long ProjectId { get; set; }
    public string Notes { get; set; }
    public int UpdateType { get; set; }
    public long CreateBy { get; set; }
    public DateTime CreateTime { get; set; }
    public long ModifyBy { get; set; }
    public DateTime ModifyTime { get; set; }
}

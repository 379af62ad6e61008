namespace RenneVik.Earthwork.Entity;

/// <summary>
/// 作业面关联业务类型: one kind of a work area.
/// </summary>
public class WorkAreaCategory : IBaseId
{
    public long Id { get; set; }
    public long WAId { get; set; }
    public int Category { get; set; }
}

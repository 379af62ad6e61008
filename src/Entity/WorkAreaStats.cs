namespace RenneVik.Earthwork.Entity;

/// <summary>
/// 区域统计: one day's totals of a work area and kind.
/// </summary>
public class WorkAreaStats : IBaseId
{
    public long Id { get; set; }
    public long WAId { get; set; }
    public DateTime StatDate { get; set; }
    public int Category { get; set; }
    public int SiftNum { get; set; }
    public int TrainNumber { get; set; }
    public decimal TotalMileage { get; set; }
    public decimal Totaloil { get; set; }
    public decimal TotalVolume { get; set; }
}

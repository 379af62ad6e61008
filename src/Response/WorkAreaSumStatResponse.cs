/*
 * Aggregate statistics response with SiftNum, total mileage, total fuel, per-category volumes, and
 * date-keyed fuel and volume series stored as ValueText pairs.
 */
namespace RenneVik.Earthwork.Response;

public class WorkAreaSumStatResponse : IResponse
{
    /// <summary>
    /// 台班
    /// </summary>
    [Display(Name = "台班"), DisplayName("台班")]
    public virtual int SiftNum { set; get; }

    /// <summary>
    /// 总里程
    /// </summary>
    [Display(Name = "总里程"), DisplayName("总里程")]
    public virtual decimal TotalMileage { set; get; }

    /// <summary>
    /// 总油耗
    /// </summary>
    [Display(Name = "总油耗"), DisplayName("总油耗")]

    public virtual decimal Totaloil { set; get; }

    /// <summary>
    /// 各项作业量
    /// </summary>
    [Display(Name = "分类作业量"), DisplayName("分类作业量")]
    public virtual IEnumerable<ValueText<Enums.WorkAreaCategory, decimal>> CategoryVolume
    {
        // All three collection properties default to null, not empty, until assigned.
        get;
        set;
    }

    /// <summary>
    /// 油耗列表信息
    /// </summary>
    [Display(Name = "油耗列表信息"), DisplayName("油耗列表信息")]
    public virtual IEnumerable<ValueText<DateTime, decimal>> OilItems
    {
        // Each entry pairs a DateTime with a decimal, and the order is whatever the assigned
        // sequence yields.
        get;
        set;
    }

    /// <summary>
    /// 作业量列表信息
    /// </summary>
    [Display(Name = "作业量列表信息"), DisplayName("作业量列表信息")]
    public virtual IEnumerable<ValueText<DateTime, decimal>> VolumeItems
    {
        // Exposed as IEnumerable, so consumers can iterate it but cannot index or add through this
        // type.
        get;
        set;
    }
}

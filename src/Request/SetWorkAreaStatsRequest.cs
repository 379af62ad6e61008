namespace RenneVik.Earthwork.Request;

/// <summary>
/// 设置区域统计请求类
/// </summary>
[Description("设置区域统计请求类")]
[DisplayName("设置区域统计请求类")]
[Serializable]
public class SetWorkAreaStatsRequest : IBaseId
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键")]
    [DisplayName("主键")]
    public virtual long Id { get; set; }

    /// <summary>
    /// 作业面ID
    /// </summary>
    [Display(Name = "作业面ID")]
    [DisplayName("作业面ID")]
    public virtual long WAId { get; set; }

    /// <summary>
    /// 统计日期
    /// </summary>
    [Display(Name = "统计日期")]
    [DisplayName("统计日期")]
    public virtual DateTime StatDate { get; set; }

    /// <summary>
    /// 业务类型
    /// </summary>
    [Display(Name = "业务类型")]
    [DisplayName("业务类型")]
    public virtual int Category { get; set; }

    /// <summary>
    /// 台班
    /// </summary>
    [Display(Name = "台班")]
    [DisplayName("台班")]
    public virtual int SiftNum { get; set; }

    /// <summary>
    /// 车次
    /// </summary>
    [Display(Name = "车次")]
    [DisplayName("车次")]
    public virtual int TrainNumber { get; set; }

    /// <summary>
    /// 总里程
    /// </summary>
    [Display(Name = "总里程")]
    [DisplayName("总里程")]
    public virtual decimal TotalMileage { get; set; }

    /// <summary>
    /// 总油耗
    /// </summary>
    [Display(Name = "总油耗")]
    [DisplayName("总油耗")]
    public virtual decimal Totaloil { get; set; }

    /// <summary>
    /// 作业量
    /// </summary>
    [Display(Name = "作业量")]
    [DisplayName("作业量")]
    public virtual decimal TotalVolume { get; set; }
}

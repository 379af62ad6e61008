namespace RenneVik.Earthwork.Response;

/// <summary>
/// 区域统计表响应类
/// </summary>
[Description("区域统计对象响应类")]
[DisplayName("区域统计对象响应类")]
[Serializable]
public class WorkAreaStatsResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { set; get; }

    /// <summary>
    /// 区域ID
    /// </summary>
    [Display(Name = "作业面ID"), DisplayName("作业面ID")]
    public virtual long WAId { set; get; }

    /// <summary>
    /// 统计日期
    /// </summary>
    [Display(Name = "统计日期"), DisplayName("统计日期")]
    public virtual DateTime StatDate { set; get; }

    /// <summary>
    /// 统计类型
    /// </summary>
    [Display(Name = "业务类型"), DisplayName("业务类型")]
    public virtual int Category { set; get; }

    /// <summary>
    /// 台班
    /// </summary>
    [Display(Name = "台班"), DisplayName("台班")]
    public virtual int SiftNum { set; get; }

    /// <summary>
    /// 车次
    /// </summary>
    [Display(Name = "车次"), DisplayName("车次")]
    public virtual int TrainNumber { set; get; }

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
    /// 作业量
    /// </summary>
    [Display(Name = "作业量"), DisplayName("作业量")]
    public virtual decimal TotalVolume { set; get; }
}

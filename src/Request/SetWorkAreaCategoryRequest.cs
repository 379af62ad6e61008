namespace RenneVik.Earthwork.Request;

/// <summary>
/// 设置作业面关联业务类型请求类
/// </summary>
[Description("设置作业面关联业务类型请求类")]
[DisplayName("设置作业面关联业务类型请求类")]
[Serializable]
public class SetWorkAreaCategoryRequest : IBaseId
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
    /// 业务类型
    /// </summary>
    [Display(Name = "业务类型")]
    [DisplayName("业务类型")]
    public virtual int Category { get; set; }
}

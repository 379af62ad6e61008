namespace RenneVik.Earthwork.Request;

/// <summary>
/// 设置作业面管理请求类
/// </summary>
[Description("设置作业面管理请求类")]
[DisplayName("设置作业面管理请求类")]
[Serializable]
public class SetWorkAreaRequest : SetBaseWorkAreaRequest, IOwnerId, IProjectId
{
    /// <summary>
    /// 所属所有者 Id 
    /// </summary>
    [Display(Name = "所属所有者 Id ")]
    [DisplayName("所属所有者 Id ")]
    public virtual long OwnerId { get; set; }

    /// <summary>
    /// 所属项目
    /// </summary>
    [Display(Name = "所属项目")]
    [DisplayName("所属项目")]
    public virtual long ProjectId { get; set; }

    /// <summary>
    /// 是否禁用
    /// </summary>
    [Display(Name = "是否禁用")]
    [DisplayName("是否禁用")]
    public virtual bool IsDisabled { get; set; }

    /// <summary>
    /// 是否禁用统计
    /// </summary>
    [Display(Name = "是否禁用统计")]
    [DisplayName("是否禁用统计")]
    public virtual bool IsDisabledStatistics { get; set; }
    
    /// <summary>
    /// 删除人员
    /// </summary>
    [Display(Name = "删除人员")]
    [DisplayName("删除人员")]
    public virtual long DeleteBy { get; set; }

    /// <summary>
    /// 删除时间
    /// </summary>
    [Display(Name = "删除时间")]
    [DisplayName("删除时间")]
    public virtual DateTime DeletedTime { get; set; }
}

namespace RenneVik.Earthwork.Response;

/// <summary>
/// 作业面管理列表元素响应类
/// </summary>
[Description("作业面管理列表元素响应类")]
[DisplayName("作业面管理列表元素响应类")]
[Serializable]
public class WorkAreaItemResponse : BaseWorkAreaItemResponse
{
    /// <summary>
    /// 所属者
    /// </summary>
    [Display(Name = "所属所有者 Id "), DisplayName("所属所有者 Id ")]
    public virtual long OwnerId { set; get; }

    /// <summary>
    /// 项目Id
    /// </summary>
    [Display(Name = "所属项目"), DisplayName("所属项目")]
    public virtual long ProjectId { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    [Display(Name = "创建人"), DisplayName("创建人")]
    public virtual long CreateBy { set; get; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建日期"), DisplayName("创建日期")]
    public virtual DateTime CreateTime { set; get; }

    /// <summary>
    /// 修改人
    /// </summary>
    [Display(Name = "修改人"), DisplayName("修改人")]
    public virtual long ModifyBy { set; get; }

    /// <summary>
    /// 修改时间
    /// </summary>
    [Display(Name = "修改时间"), DisplayName("修改时间")]
    public virtual DateTime ModifyTime { set; get; }

    /// <summary>
    /// 软删除
    /// </summary>
    [Display(Name = "是否删除，0：未删除，1：删除"), DisplayName("是否删除，0：未删除，1：删除")]
    public virtual bool IsDeleted { set; get; }

    /// <summary>
    /// 删除人员
    /// </summary>
    [Display(Name = "删除人员"), DisplayName("删除人员")]
    public virtual long DeleteBy { set; get; }

    /// <summary>
    /// 删除时间
    /// </summary>
    [Display(Name = "删除时间"), DisplayName("删除时间")]
    public virtual DateTime DeletedTime { set; get; }
}

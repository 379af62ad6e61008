/*
 * Full work-area record returned to clients. It holds identity and name, fence polygon and centre
 * point, map snapshot, external id, owner and project, parent area, the two disabled flags, notes,
 * and create, modify and soft-delete audit fields. It does not derive from
 * BaseWorkAreaItemResponse, so the fields the two share are declared again here, and a field added
 * to one will not appear in the other. Unlike that base, FenceArea and Center have no JsonIgnore,
 * so both serializers include the geometry objects.
 */
namespace RenneVik.Earthwork.Response;

/// <summary>
/// 作业面管理对象响应类
/// </summary>
[Description("作业面管理对象响应类")]
[DisplayName("作业面管理对象响应类")]
[Serializable]
public class WorkAreaResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { set; get; }

    /// <summary>
    /// 工作区域名
    /// </summary>
    [Display(Name = "工作区域名称"), DisplayName("工作区域名称")]
    public virtual string Name { set; get; }

    /// <summary>
    /// 电子围栏区域
    /// </summary>
    [Display(Name = "区域电子围栏数据"), DisplayName("区域电子围栏数据")]

    public virtual Polygon FenceArea { set; get; }

    /// <summary>
    /// How this Point and the Polygon above appear in JSON depends on the converters registered
    /// with the serializer.
    /// </summary>
    [Display(Name = "电子围栏中心点"), DisplayName("电子围栏中心点")]

    public virtual Point Center { set; get; }

    [Display(Name = "地图区域快照"), DisplayName("地图区域快照")]
    [ImageAbsoluteUrl]
    public virtual string Snapshot { set; get; }

    /// <summary>
    /// 编号ID
    /// 第三方数据引入需要集成，本系统自定义为0
    /// </summary>
    [Display(Name = "外部 ID"), DisplayName("外部 ID")]
    public virtual int OutId { set; get; }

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
    /// AreaId and AreaName are separate values, so nothing here keeps the name matched to the id.
    /// </summary>
    [Display(Name = "作业大区域 Id"), DisplayName("作业大区域 Id")]
    public virtual long AreaId { get; set; }

    [Display(Name = "作业大区名称"), DisplayName("作业大区名称")]
    public virtual string AreaName { get; set; }

    [Display(Name = "是否禁用"), DisplayName("是否禁用")]
    public virtual bool IsDisabled { get; set; }

    /// <summary>
    /// This flag is independent of IsDisabled, and either can be set without the other.
    /// </summary>
    [Display(Name = "是否禁用统计"), DisplayName("是否禁用统计")]
    public virtual bool IsDisabledStatistics { get; set; }

    /// <summary>
    /// Notes is the only free-text field besides Name and Snapshot, and it stays null unless
    /// assigned.
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    public virtual string Notes { get; set; }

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

/*
 * Holds the fields that work-area write requests share. SetWorkAreaRequest adds owner, project,
 * disable and deletion fields on top, and WorkAreaCategoryRequest adds a set of categories.
 */
namespace RenneVik.Earthwork.Request;

/// <summary>
/// Data annotations require Name, FenceAreaItems and CenterCoordinate, while Id, OutId and AreaId
/// carry no such rule, and Snapshot is marked ImageAbsoluteUrl(true).
/// IGeoFenceService.CheckIntersectionAsync accepts this base type, so either subclass can be passed
/// to it.
/// </summary>
public class SetBaseWorkAreaRequest : IBaseId, INotes, IName
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键")]
    [DisplayName("主键")]
    public virtual long Id { get; set; }

    /// <summary>
    /// 工作区域名称
    /// </summary>
    [Display(Name = "工作区域名称")]
    [DisplayName("工作区域名称")]
    [Required(ErrorMessage = "{0}不能为空")]
    public virtual string Name { get; set; }

    /// <summary>
    /// 地图区域快照
    /// </summary>
    [Display(Name = "地图区域快照")]
    [DisplayName("地图区域快照")]
    [ImageAbsoluteUrl(true)]
    public virtual string? Snapshot { get; set; }

    /// <summary>
    /// 外部 ID
    /// </summary>
    [Display(Name = "外部 ID")]
    [DisplayName("外部 ID")]
    public virtual int OutId { get; set; }

    /// <summary>
    /// 作业大区域 Id
    /// </summary>
    [Display(Name = "作业大区域 Id")]
    [DisplayName("作业大区域 Id")]
    public virtual long AreaId { get; set; }

    /// <summary>
    /// 作业大区名称
    /// </summary>
    [Display(Name = "作业大区名称")]
    [DisplayName("作业大区名称")]
    public virtual string AreaName { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注")]
    [DisplayName("备注")]
    public virtual string? Notes { get; set; }

    /// <summary>
    /// 区域电子围栏数据
    /// </summary>
    [Display(Name = "区域电子围栏数据")]
    [DisplayName("区域电子围栏数据")]
    [Required(ErrorMessage = "{0}不能为空")]
    public virtual IEnumerable<CoordinatePoint> FenceAreaItems { get; set; }

    /// <summary>
    /// 电子围栏中心点
    /// </summary>
    [Display(Name = "电子围栏中心点")]
    [DisplayName("电子围栏中心点")]
    [Required(ErrorMessage = "{0}不能为空")]
    public virtual CoordinatePoint CenterCoordinate { get; set; }
}

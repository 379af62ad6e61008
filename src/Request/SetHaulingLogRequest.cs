/*
 * Write request for one hauling log record. It holds the truck, an int category and a confirm
 * flag, and for both the upstream and downstream ends an area, a position and in/out times. It
 * also carries duration, volume, distance, a fuel figure and a track, plus owner, project and
 * notes. Through its id, owner, project and notes interfaces, code typed against those interfaces
 * can read and assign the matching fields.
 */
namespace RenneVik.Earthwork.Request;
/// <summary>
/// 设置土方运输日志请求类
/// </summary>
[Description("设置土方运输日志请求类")]
[DisplayName("设置土方运输日志请求类")]
[Serializable]
public class SetHaulingLogRequest : IOwnerId, IProjectId, INotes, IBaseId, IRequest
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { set; get; }

    /// <summary>
    /// 土方车 Id
    /// </summary>
    [Display(Name = ""), DisplayName("")]
    public virtual long TruckId { get; set; }

    /// <summary>
    /// 业务类型
    /// </summary>
    [Display(Name = "业务类型"), DisplayName("业务类型")]
    public virtual int Category { get; set; }

    /// <summary>
    /// 是否确认
    /// </summary>
    [Display(Name = "是否确认"), DisplayName("是否确认")]
    public virtual bool IsComfirm { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long UpAreaId { get; set; }

    /// <summary>
    /// The position is a plain string with no validation attribute.
    /// </summary>
    [Display(Name = "上游坐标"), DisplayName("上游坐标")]
    public virtual string UpPosition { get; set; }

    /// <summary>
    /// All four in/out times are non-nullable DateTime, so an unassigned time is DateTime.MinValue
    /// rather than null.
    /// </summary>
    [Display(Name = ""), DisplayName("")]
    public virtual DateTime UpInTime { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual DateTime UpOutTime { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long DownAreaId { get; set; }

    [Display(Name = "下游坐标"), DisplayName("下游坐标")]
    public virtual string DownPosition { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual DateTime DownInTime { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual DateTime DownOutTime { get; set; }

    /// <summary>
    /// Duration is a long, and this class gives no unit for it.
    /// </summary>
    [Display(Name = ""), DisplayName("")]
    public virtual long Duration { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual decimal Volume { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual bool IsValid { get; set; }

    /// <summary>
    /// 运距
    /// </summary>
    [Display(Name = "运距"), DisplayName("运距")]
    public virtual decimal Distance { get; set; }

    [Display(Name = "运距油耗"), DisplayName("运距油耗")]
    public virtual decimal Totaloil { get; set; }

    /// <summary>
    /// Tracks is a reference-type geometry, so it stays null unless assigned.
    /// </summary>
    [Display(Name = ""), DisplayName("")]
    public virtual LineString Tracks { get; set; }

    /// <summary>
    /// OwnerId, ProjectId and Notes satisfy the IOwnerId, IProjectId and INotes interfaces declared
    /// on the class.
    /// </summary>
    [Display(Name = ""), DisplayName("")]
    public virtual long OwnerId { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long ProjectId { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual string Notes { get; set; }
}

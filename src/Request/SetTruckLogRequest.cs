/*
 * Write request for one truck work-log entry. It records which truck was in which area, when it
 * entered and left, and whether the entry is valid, tagged with owner, project and notes. Because
 * it implements IBaseId, IOwnerId, IProjectId and INotes, shared code working through those
 * interfaces can set the id, owner, project and notes.
 */
namespace RenneVik.Earthwork.Request;
/// <summary>
/// 设置土方车工作日志请求类
/// </summary>
[Description("设置土方车工作日志请求类")]
[DisplayName("设置土方车工作日志请求类")]
[Serializable]
public class SetTruckLogRequest : IOwnerId, IProjectId, INotes, IBaseId, IRequest
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "土方车日志 Id"), DisplayName("土方车日志 Id")]
    public virtual long Id { set; get; }

    /// <summary>
    /// 车辆Id
    /// </summary>
    [Display(Name = "土方车 Id"), DisplayName("土方车 Id")]
    public virtual long TruckId { set; get; }

    /// <summary>
    /// 作业区域Id
    /// </summary>
    [Display(Name = "区域 Id"), DisplayName("区域 Id")]
    public virtual long AreaId { set; get; }

    /// <summary>
    /// 进入时间
    /// </summary>
    [Display(Name = "进入时间"), DisplayName("进入时间")]
    public virtual DateTime InTime { set; get; }

    /// <summary>
    /// 离开时间
    /// </summary>
    [Display(Name = "离开时间"), DisplayName("离开时间")]
    public virtual DateTime OutTime { set; get; }

    /// <summary>
    /// 是否有效
    /// </summary>
    [Display(Name = "是否有效"), DisplayName("是否有效")]
    public virtual bool IsValid { set; get; }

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
    /// Notes is the only reference-type field here, so it alone can be null. Ids default to 0,
    /// IsValid to false, and InTime and OutTime to DateTime.MinValue.
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    public virtual string Notes { set; get; }
}

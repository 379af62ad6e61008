using RenneVik.Enums;

namespace RenneVik.Earthwork.Request;

/// <summary>
/// 获取区域统计分页列表请求类
/// </summary>
[Description("获取区域统计分页列表请求类")]
[DisplayName("获取区域统计分页列表请求类")]
[Serializable]
public class PageWorkAreaStatsRequest : DateFilterRequest
{
    /// <summary>
    /// 作业大区ID
    /// </summary>
    [DisplayName("作业大区ID")]
    public virtual long AreaId { get; set; }

    /// <summary>
    /// 业务类型
    /// </summary>
    [DisplayName("业务类型")]
    public virtual List<WorkAreaCategory> Category { get; set; }
}

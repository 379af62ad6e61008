using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace RenneVik.Earthwork.Response;

/// <summary>
/// Time window of one device's track log, given by BeginDate and EndDate.
/// </summary>
public class AnalyzeVehicleTrackLogResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [DisplayName("主键")]
    public long Id { get; set; }
    /// <summary>
    /// 设备序列号
    /// </summary>
    [DisplayName("设备序列号")]
    public string DeviceId { get; set; }

    /// <summary>
    /// 开始时间
    /// </summary>
    [DisplayName("开始时间")]
    public DateTime BeginDate { get; set; }

    /// <summary>
    /// 结束时间
    /// </summary>
    [DisplayName("结束时间")]
    public DateTime EndDate { get; set; }
}

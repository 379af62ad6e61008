/*
 * Carries one hauling-log analysis row: a record key, the device identifier, and the times the
 * device entered the upstream area and left the downstream area.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace RenneVik.Earthwork.Response;

/// <summary>
/// 运输日志响应
/// </summary>
public class AnalyzeHaulingLogResponse : IResponse
{

    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { get; set; }

    [Display(Name = "设备ID"), DisplayName("设备ID")]
    public virtual string GpsNo { get; set; } = null!;

    [Display(Name = "上游区域进入时间"), DisplayName("上游区域进入时间")]
    public virtual DateTime UpInTime { get; set; }

    [Display(Name = "下游区域离开时间"), DisplayName("下游区域离开时间")]
    public virtual DateTime DownOutTime { get; set; }
}

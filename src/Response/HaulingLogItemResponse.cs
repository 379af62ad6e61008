/*
 * Describes one hauling log in a list: the truck and business category it belongs to, the upstream
 * area and the time window spent there, the downstream area and arrival time, and the measured
 * duration, volume, distance, fuel and track line. All members are plain settable properties with
 * display metadata and no logic, so any rule linking the times, duration or distance is kept by
 * the code that fills them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using RenneVik.Enums;
namespace RenneVik.Earthwork.Response;

/// <summary>
/// 运输日志列表元素响应类
/// </summary>
[Serializable]
[Description("土方运输日志列表元素响应类"), DisplayName("土方运输日志列表元素响应类")]
public class HaulingLogItemResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long TruckId { get; set; }

    [Display(Name = "业务类型"), DisplayName("业务类型")]
    public virtual int Category { get; set; }

    [Display(Name = "是否确认"), DisplayName("是否确认")]
    public virtual bool IsComfirm { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long UpAreaId { get; set; }

    [Display(Name = "上游坐标"), DisplayName("上游坐标")]
    public virtual string UpPosition { get; set; } = null!;

    [Display(Name = "上游区域进入时间"), DisplayName("上游区域进入时间")]
    public virtual DateTime UpInTime { get; set; }

    /// <summary>
    /// This list form also carries the upstream leave time, which HaulingLogResponse does not have.
    /// </summary>
    [Display(Name = "上游区域离开时间"), DisplayName("上游区域离开时间")]
    public virtual DateTime UpOutTime { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long DownAreaId { get; set; }

    /// <summary>
    /// Unlike UpPosition, DownPosition has no null-forgiving initializer, so it stays null until
    /// something sets it.
    /// </summary>
    [Display(Name = "下游坐标"), DisplayName("下游坐标")]
    public virtual string DownPosition { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual DateTime DownInTime { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long Duration { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual decimal Volume { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual bool IsValid { get; set; }

    [Display(Name = "运距"), DisplayName("运距")]
    public virtual decimal Distance { get; set; }

    [Display(Name = "运距油耗"), DisplayName("运距油耗")]
    public virtual decimal Totaloil { get; set; }

    /// <summary>
    /// Holds the route as a NetTopologySuite line geometry rather than the plain position strings
    /// used for the two endpoints.
    /// </summary>
    [Display(Name = ""), DisplayName("")]
    public virtual NetTopologySuite.Geometries.LineString Tracks { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long OwnerId { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual long ProjectId { get; set; }

    [Display(Name = ""), DisplayName("")]
    public virtual string Notes { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    [Display(Name = "创建人"), DisplayName("创建人")]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// 创建日期
    /// </summary>
    [Display(Name = "创建日期"), DisplayName("创建日期")]
    public virtual DateTime CreateTime { get; set; }
}

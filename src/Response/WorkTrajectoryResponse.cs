/*
 * Describes one truck transport run from an upstream to a downstream work area for JSON responses
 * and Excel export, with derived text for the category and the duration.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using MiniExcelLibs.Attributes;
using NetTopologySuite.Geometries;
using RenneVik.Enums;

namespace RenneVik.Earthwork.Response;

public class WorkTrajectoryResponse : IResponse
{
    [Display(Name = "主键")]
    [DisplayName("主键")]
    [ExcelIgnore()]
    public virtual long Id { get; set; }

    [Display(Name = "土方车牌号")]
    [DisplayName("土方车牌号")]
    [ExcelColumn(Name = "土方车牌号", Index = 0)]
    public virtual string Number { get; set; }

    [Display(Name = "上游作业面")]
    [DisplayName("上游作业面")]
    [ExcelColumn(Name = "上游作业面", Index = 2)]
    public virtual string UpAreaName { get; set; }

    [Display(Name = "下游作业面")]
    [DisplayName("下游作业面")]
    [ExcelColumn(Name = "下游作业面", Index = 3)]
    public virtual string DownAreaName { get; set; }

    /// <summary>
    /// Excel shows CategoryTxt in place of this raw value.
    /// </summary>
    [Display(Name = "业务类型")]
    [DisplayName("业务类型")]
    [ExcelIgnore()]
    public virtual TransportCategory Category { get; set; }

    [Display(Name = "是否确认")]
    [DisplayName("是否确认")]
    [ExcelIgnore()]
    public virtual bool IsComfirm { get; set; }

    /// <summary>
    /// Unconfirmed runs get （待确认） appended to the category description, while confirmed runs show
    /// the description alone.
    /// </summary>
    [Display(Name = "业务类型")]
    [DisplayName("业务类型")]
    [ExcelColumn(Name = "业务类型", Index = 1)]
    public virtual string CategoryTxt => Category.GetDescription() + (this.IsComfirm ? "" : "（待确认）");

    /// <summary>
    /// Measured in seconds, and the sheet shows it through DurationTxt instead.
    /// </summary>
    [Display(Name = "业务周期时间（秒）")]
    [DisplayName("业务周期时间（秒）")]
    [ExcelIgnore()]
    public virtual long Duration { get; set; }

    /// <summary>
    /// From 60 seconds up, this shows hours and leftover minutes padded to two digits, so 3725
    /// gives 01:02 and the remaining seconds are dropped. Below 60 it prints 0:0: followed by the
    /// raw seconds, so 45 gives 0:0:45.
    /// </summary>
    [Display(Name = "业务周期时间（H:M）")]
    [DisplayName("业务周期时间（H:M）")]
    [ExcelColumn(Name = "业务周期时间（H:M）", Index = 6)]
    public virtual string DurationTxt => this.Duration >= 60 ? $"{this.Duration / 3600:D2}:{this.Duration % 3600 / 60:D2}" : $"0:0:{this.Duration}";

    [Display(Name = "车辆容积（立方）")]
    [DisplayName("车辆容积（立方）")]
    [ExcelIgnore()]
    public virtual decimal Volume { get; set; }

    [Display(Name = "运距（KM）")]
    [DisplayName("运距（KM）")]
    [ExcelColumn(Name = "运距（KM）", Index = 7)]
    public virtual decimal Distance { get; set; }

    [Display(Name = "运距油耗（L）")]
    [DisplayName("运距油耗（L）")]
    [ExcelColumn(Name = "运距油耗（L）", Index = 8)]
    public virtual decimal Totaloil { get; set; }

    /// <summary>
    /// The geometry is kept out of both JSON and Excel output. TrackPoints, which has no
    /// JsonIgnore, is what carries the route in JSON.
    /// </summary>
    [Display(Name = "运输轨迹")]
    [DisplayName("运输轨迹")]
    [ExcelIgnore()]
    [JsonIgnore()]
    public virtual LineString Tracks { get; set; }

    [Display(Name = "运输轨迹")]
    [DisplayName("运输轨迹")]
    [ExcelIgnore()]
    public virtual IEnumerable<CoordinatePoint> TrackPoints { get; set; }

    [Display(Name = "开始时间")]
    [DisplayName("开始时间")]
    [ExcelColumn(Name = "开始时间", Index = 4)]
    public virtual DateTime InTime { get; set; }

    [Display(Name = "结束时间")]
    [DisplayName("结束时间")]
    [ExcelColumn(Name = "结束时间", Index = 5)]
    public virtual DateTime OutTime { get; set; }
}

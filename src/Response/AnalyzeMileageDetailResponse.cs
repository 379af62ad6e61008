/*
 * Describes a mileage detail row for one GPS device: its key, the GPS number, and the begin and
 * end times of the period, with attributes that supply display labels only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using RenneVik.Enums;

namespace RenneVik.Earthwork.Response;

public class AnalyzeMileageDetailResponse : IResponse
{
    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { get; set; }
    /// <summary>
    /// GPS唯一标识
    /// </summary>
    [Display(Name = "GPS编号"), DisplayName("GPS编号")]
    public virtual string GpsNo { get; set; } = null!;
    /// <summary>
    /// 开始时间
    /// </summary>
    [DisplayName("开始时间")]
    public virtual DateTime BeginDate { get; set; }
    /// <summary>
    /// 结束时间
    /// </summary>
    [DisplayName("结束时间")]
    public virtual DateTime EndDate { get; set; }
}

/*
 * Request reporting one truck position, made up of a truck key, a Point location and an event
 * time.
 */
using System.ComponentModel.DataAnnotations;

namespace RenneVik.Earthwork.Request;
/// <summary>
/// Required covers only TruckKey and Location, so an omitted Time stays DateTime.MinValue.
/// </summary>
public class SetTruckPositionRequest : IRequest
{
    /// <summary>
    /// 车辆名牌号
    /// </summary>
    [DisplayName("车辆标识")]
    [Required(ErrorMessage = "车辆标识不能为空")]
    public virtual string TruckKey { set; get; }


    /// <summary>
    /// 地理坐标
    /// </summary>
    [DisplayName("地理坐标")]
    [Required(ErrorMessage = "坐标数据不能为空")]
    public virtual Point Location { set; get; }

    /// <summary>
    /// 时间
    /// </summary>
    [DisplayName("事件时间")]
    [DataType(DataType.DateTime)]
    public virtual DateTime Time { set; get; }
}

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace RenneVik.Earthwork.Response;

/// <summary>
/// 车辆行驶轨迹列表元素响应类
/// </summary>
[Serializable]
[Description("车辆行驶轨迹列表元素响应类")]
[DisplayName("车辆行驶轨迹列表元素响应类")]
public class VehicleTrackLogItemResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键")]
    [DisplayName("主键")]
    public virtual long Id { get; set; }

    /// <summary>
    /// 设备序列号
    /// </summary>
    [Display(Name = "设备序列号")]
    [DisplayName("设备序列号")]
    public virtual string DeviceId { get; set; }

    /// <summary>
    /// 综合计算后位置更新时间
    /// </summary>
    [Display(Name = "综合计算后位置更新时间")]
    [DisplayName("综合计算后位置更新时间")]
    public virtual long UpdateTime { get; set; }

    /// <summary>
    /// 计算出来的纬度
    /// </summary>
    [Display(Name = "计算出来的纬度")]
    [DisplayName("计算出来的纬度")]
    public virtual double Callat { get; set; }

    /// <summary>
    /// 计算出来的经度
    /// </summary>
    [Display(Name = "计算出来的经度")]
    [DisplayName("计算出来的经度")]
    public virtual double Callon { get; set; }

    /// <summary>
    /// 速度
    /// </summary>
    [Display(Name = "速度")]
    [DisplayName("速度")]
    public virtual double Speed { get; set; }

    /// <summary>
    /// 油量1
    /// </summary>
    [Display(Name = "油量1")]
    [DisplayName("油量1")]
    public virtual int Ad0 { get; set; }

    /// <summary>
    /// 油量2
    /// </summary>
    [Display(Name = "油量2")]
    [DisplayName("油量2")]
    public virtual int Ad1 { get; set; }
}

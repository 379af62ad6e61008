namespace RenneVik.Earthwork.Request;

/// <summary>
/// 设置车辆行驶轨迹请求类
/// </summary>
[Description("设置车辆行驶轨迹请求类")]
[DisplayName("设置车辆行驶轨迹请求类")]
[Serializable]
public class SetVehicleTrackLogRequest : IBaseId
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
    /// 点的开始时间
    /// </summary>
    [Display(Name = "点的开始时间")]
    [DisplayName("点的开始时间")]
    public virtual long StartTime { get; set; }

    /// <summary>
    /// 点的结束时间
    /// </summary>
    [Display(Name = "点的结束时间")]
    [DisplayName("点的结束时间")]
    public virtual long EndTime { get; set; }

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

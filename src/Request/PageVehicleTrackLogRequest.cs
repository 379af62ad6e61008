namespace RenneVik.Earthwork.Request;
/// <summary>
/// 获取车辆行驶轨迹分页列表请求类
/// </summary>
[Description("获取车辆行驶轨迹分页列表请求类")]
[DisplayName("获取车辆行驶轨迹分页列表请求类")]
[Serializable]
public class PageVehicleTrackLogRequest : PageRequest
{
}

namespace RenneVik.Earthwork.Request;

/// <summary>
/// 获取区域统计列表请求类
/// </summary>
[Description("获取区域统计列表请求类")]
[DisplayName("获取区域统计列表请求类")]
[Serializable]
public class ListWorkAreaStatsRequest : IRequest
{
}

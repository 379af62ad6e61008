namespace RenneVik.Earthwork.Request;
/// <summary>
/// 获取土方运输日志分页列表请求类
/// </summary>
[Description("获取土方运输日志分页列表请求类")]
[DisplayName("获取土方运输日志分页列表请求类")]
[Serializable]
public class PageHaulingLogRequest : PageRequest
{
}

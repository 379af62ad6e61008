namespace RenneVik.Earthwork.Request;

/// <summary>
/// 获取作业面管理分页列表请求类
/// </summary>
[Description("获取作业面管理分页列表请求类")]
[DisplayName("获取作业面管理分页列表请求类")]
[Serializable]
public class PageWorkAreaRequest : PageRequest
{
}

namespace RenneVik.Earthwork.Request;

/// <summary>
/// 获取作业面管理列表请求类
/// </summary>
[Description("获取作业面管理列表请求类")]
[DisplayName("获取作业面管理列表请求类")]
[Serializable]
public class ListWorkAreaRequest : IRequest
{
}

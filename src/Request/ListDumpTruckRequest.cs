namespace RenneVik.Earthwork.Request;
/// <summary>
/// 获取土方车列表请求类
/// </summary>
[Description("获取土方车列表请求类")]
[DisplayName("获取土方车列表请求类")]
[Serializable]
public class ListDumpTruckRequest : IRequest
{
}

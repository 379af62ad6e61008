namespace RenneVik.Earthwork.Request;
/// <summary>
/// 带土方运输日志主键请求类
/// </summary>
[Description("带土方运输日志主键请求类")]
[DisplayName("带土方运输日志主键请求类")]
[Serializable]
public class KeyHaulingLogRequest : IBaseId, IRequest
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键"), DisplayName("主键")]
    [Required(ErrorMessage = "{0}不能为空")]
    public virtual long Id { set; get; }
}

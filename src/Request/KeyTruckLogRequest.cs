namespace RenneVik.Earthwork.Request;
/// <summary>
/// 带土方车工作日志主键请求类
/// </summary>
[Description("带土方车工作日志主键请求类")]
[DisplayName("带土方车工作日志主键请求类")]
[Serializable]
public class KeyTruckLogRequest : IBaseId, IRequest
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "土方车日志 Id"), DisplayName("土方车日志 Id")]
    [Required(ErrorMessage = "{0}不能为空")]
    public virtual long Id { set; get; }
}

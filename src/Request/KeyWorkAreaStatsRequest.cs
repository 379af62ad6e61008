namespace RenneVik.Earthwork.Request;

/// <summary>
/// 带区域统计主键请求类
/// </summary>
[Description("带区域统计主键请求类")]
[DisplayName("带区域统计主键请求类")]
[Serializable]
public class KeyWorkAreaStatsRequest : IBaseId
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键")]
    [DisplayName("主键")]
    [Required(ErrorMessage = "{0}不能为空")]
    public virtual long Id { get; set; }
}

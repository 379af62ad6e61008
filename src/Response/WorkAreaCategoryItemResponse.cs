using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace RenneVik.Earthwork.Response;

/// <summary>
/// 作业面关联业务类型列表元素响应类
/// </summary>
[Serializable]
[Description("作业面关联业务类型列表元素响应类")]
[DisplayName("作业面关联业务类型列表元素响应类")]
public class WorkAreaCategoryItemResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键")]
    [DisplayName("主键")]
    public virtual long Id { get; set; }

    /// <summary>
    /// 作业面ID
    /// </summary>
    [Display(Name = "作业面ID")]
    [DisplayName("作业面ID")]
    public virtual long WAId { get; set; }

    /// <summary>
    /// 业务类型
    /// </summary>
    [Display(Name = "业务类型")]
    [DisplayName("业务类型")]
    public virtual int Category { get; set; }
}

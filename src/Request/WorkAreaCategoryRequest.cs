/*
 * Extends the base work-area request with a sequence of WorkAreaCategory enum values.
 */
using RenneVik.Enums;

namespace RenneVik.Earthwork.Request;

public class WorkAreaCategoryRequest : SetBaseWorkAreaRequest
{
    /// <summary>
    /// 业务类型
    /// </summary>
    [Display(Name = "业务类型")]
    [DisplayName("业务类型")]
    public virtual IEnumerable<WorkAreaCategory> Categorys { get; set; }
}

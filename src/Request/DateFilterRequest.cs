/*
 * Paged request that adds a work-area id, an int date-type code (0 for day, 1 for month) and
 * optional date bounds.
 */
namespace RenneVik.Earthwork.Request;
public class DateFilterRequest : PageRequest
{
    /// <summary>
    /// 作业区域Id
    /// </summary>
    [DisplayName("作业区域ID")]
    public long WorkAreaId { get; set; }

    /// <summary>
    /// 日期类型（0：日 1：月）
    /// </summary>
    [DisplayName("日期类型（0：日；1：月）")]
    public int Type { get; set; }


    /// <summary>
    /// Both bounds are nullable, so an unset bound stays null.
    /// </summary>
    [DisplayName("最小日期")]
    public DateTime? MinDate { set; get; }

    [DisplayName("最大日期")]
    public DateTime? MaxDate { set; get; }

}

/*
 * Reports one truck passing through an area: its key, plate number, hauled volume, and the times
 * it went in and out, as plain properties with display labels and no logic.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using RenneVik.Enums;
namespace RenneVik.Earthwork.Response;

/// <summary>
/// 工作流响应
/// </summary>
public class WorkflowResponse : IResponse
{

    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { get; set; }
    /// <summary>
    /// 土方车牌号
    /// </summary>
    [Display(Name = "土方车牌号"), DisplayName("土方车牌号")]
    public virtual string Number { get; set; } = null!;
    [Display(Name = "运输量"), DisplayName("运输量")]
    public virtual decimal Volume { get; set; }
    [Display(Name = "进入时间"), DisplayName("进入时间")]
    public virtual DateTime InTime { get; set; }
    [Display(Name = "离开时间"), DisplayName("离开时间")]
    public virtual DateTime OutTime { get; set; }

}

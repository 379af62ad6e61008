using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace RenneVik.Earthwork.Response;

/// <summary>
/// 土方车工作日志对象响应类
/// </summary>
[Serializable]
[Description("土方车工作日志对象响应类")]
[DisplayName("土方车工作日志对象响应类")]
public class TruckLogResponse : IResponse
{
    /// <summary>
    /// 土方车日志 Id
    /// </summary>
    [Display(Name = "土方车日志 Id")]
    [DisplayName("土方车日志 Id")]
    public virtual long Id { get; set; }

    /// <summary>
    /// 土方车 Id
    /// </summary>
    [Display(Name = "土方车 Id")]
    [DisplayName("土方车 Id")]
    public virtual long TruckId { get; set; }

    /// <summary>
    /// 区域 Id
    /// </summary>
    [Display(Name = "区域 Id")]
    [DisplayName("区域 Id")]
    public virtual long AreaId { get; set; }

    /// <summary>
    /// 进入时间
    /// </summary>
    [Display(Name = "进入时间")]
    [DisplayName("进入时间")]
    public virtual DateTime InTime { get; set; }

    /// <summary>
    /// 离开时间
    /// </summary>
    [Display(Name = "离开时间")]
    [DisplayName("离开时间")]
    public virtual DateTime OutTime { get; set; }

    /// <summary>
    /// 是否有效
    /// </summary>
    [Display(Name = "是否有效")]
    [DisplayName("是否有效")]
    public virtual bool IsValid { get; set; }

    /// <summary>
    /// 所属所有者 Id 
    /// </summary>
    [Display(Name = "所属所有者 Id ")]
    [DisplayName("所属所有者 Id ")]
    public virtual long OwnerId { get; set; }

    /// <summary>
    /// 所属项目
    /// </summary>
    [Display(Name = "所属项目")]
    [DisplayName("所属项目")]
    public virtual long ProjectId { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注")]
    [DisplayName("备注")]
    public virtual string Notes { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    [Display(Name = "创建人")]
    [DisplayName("创建人")]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间")]
    [DisplayName("创建时间")]
    public virtual DateTime CreateTime { get; set; }

    /// <summary>
    /// 修改人
    /// </summary>
    [Display(Name = "修改人")]
    [DisplayName("修改人")]
    public virtual long ModifyBy { get; set; }

    /// <summary>
    /// 修改时间
    /// </summary>
    [Display(Name = "修改时间")]
    [DisplayName("修改时间")]
    public virtual DateTime ModifyTime { get; set; }
    /// <summary>
    /// 更新类型
    /// </summary>
    [Display(Name = "更新类型")]
    [DisplayName("更新类型")]
    public virtual int UpdateType { get; set; }

}

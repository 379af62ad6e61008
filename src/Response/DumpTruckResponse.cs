using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using RenneVik.Attributes;
using RenneVik.Enums;
namespace RenneVik.Earthwork.Response;

/// <summary>
/// 土方车对象响应类
/// </summary>
[Serializable]
[Description("土方车对象响应类"), DisplayName("土方车对象响应类")]
public class DumpTruckResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键"), DisplayName("主键")]
    public virtual long Id { get; set; }

    /// <summary>
    /// 土方车牌号
    /// </summary>
    [Display(Name = "土方车牌号"), DisplayName("土方车牌号")]
    public virtual string Number { get; set; } = null!;

    /// <summary>
    /// 土方车照片
    /// </summary>
    [Display(Name = "土方车照片"), DisplayName("土方车照片"),ImageAbsoluteUrl(true)]
    public virtual string Photo { get; set; }

    /// <summary>
    /// 资产编号
    /// </summary>
    [Display(Name = "资产编号"), DisplayName("资产编号")]
    public virtual string AssetNo { get; set; }

    /// <summary>
    /// GPS编号
    /// </summary>
    [Display(Name = "GPS编号"), DisplayName("GPS编号")]
    public virtual string? GpsNo { get; set; }

    /// <summary>
    /// 车辆容积
    /// </summary>
    [Display(Name = "车辆容积"), DisplayName("车辆容积")]
    public virtual decimal? CargoCapacity { get; set; }

    /// <summary>
    /// 状态
    /// </summary>
    [Display(Name = "状态"), DisplayName("状态")]
    public virtual DeviceStatus State { get;set; } = null!;
    /// <summary>
    /// 当前位置
    /// </summary>
    [Display(Name = "当前位置"), DisplayName("当前位置")]
    public virtual string CurrentAddress { get; set; } = null!;

    /// <summary>
    /// 当前坐标
    /// </summary>
    [Display(Name = "当前坐标"), DisplayName("当前坐标")]
    public virtual string CurrentPosition { get; set; } = null!;

    /// <summary>
    /// 当前油液(单位：升，一位小数点)
    /// </summary>
    [Display(Name = "当前油液"), DisplayName("当前油液")]
    public virtual decimal CurrentTotaloil { get; set; }

    /// <summary>
    /// 行驶距离(单位：米，视情况是否装载了泥土而定，装载泥土之后才开始计算)
    /// </summary>
    [Display(Name = "行驶里程/米"), DisplayName("行驶里程/米")]
    public virtual int Totaldistance { get; set; }

    /// <summary>
    /// 点火时长(单位：毫秒，精确到秒的时间)
    /// </summary>
    [Display(Name = "点火时长/毫秒数"), DisplayName("点火时长/毫秒数")]
    public virtual int Totalacc { get; set; }

    /// <summary>
    /// 所属所有者
    /// </summary>
    [Display(Name = "所属所有者 Id "), DisplayName("所属所有者 Id ")]
    public virtual long OwnerId { get; set; }

    /// <summary>
    /// 所属项目
    /// </summary>
    [Display(Name = "所属项目"), DisplayName("所属项目")]
    public virtual long ProjectId { get; set; }

    /// <summary>
    /// 是否禁用
    /// </summary>
    [Display(Name = "是否禁用"), DisplayName("是否禁用")]
    public virtual bool IsDisabled { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    public virtual string? Notes { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    [Display(Name = "创建人"), DisplayName("创建人")]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// 创建日期
    /// </summary>
    [Display(Name = "创建日期"), DisplayName("创建日期")]
    public virtual DateTime CreateTime { get; set; }

    /// <summary>
    /// 修改人
    /// </summary>
    [Display(Name = "修改人"), DisplayName("修改人")]
    public virtual long ModifyBy { get; set; }

    /// <summary>
    /// 修改时间
    /// </summary>
    [Display(Name = "修改时间"), DisplayName("修改时间")]
    public virtual DateTime ModifyTime { get; set; }

    /// <summary>
    /// 是否删除
    /// </summary>
    [Display(Name = "是否删除，0：未删除，1：删除"), DisplayName("是否删除，0：未删除，1：删除")]
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 删除人员
    /// </summary>
    [Display(Name = "删除人员"), DisplayName("删除人员")]
    public virtual long DeleteBy { get; set; }

    /// <summary>
    /// 删除时间
    /// </summary>
    [Display(Name = "删除时间"), DisplayName("删除时间")]
    public virtual DateTime DeletedTime { get; set; }

}

/*
 * Response shapes for work areas. The base type holds identity, fence polygon, centre point,
 * snapshot, parent area, flags and notes, and hides the two geometries from System.Text.Json. The
 * derived type adds a category list and coordinate forms of that geometry.
 */
using NetTopologySuite.Geometries;

using System.Collections.Generic;

using RenneVik.Attributes;
using RenneVik.Enums;

namespace RenneVik.Earthwork.Response;

public class BaseWorkAreaItemResponse : IResponse
{
    /// <summary>
    /// 主键
    /// </summary>
    [Display(Name = "主键"), DisplayName("主键")] public virtual long Id { set; get; }

    /// <summary>
    /// 工作区域名
    /// </summary>
    [Display(Name = "工作区域名称"), DisplayName("工作区域名称")] public virtual string Name { set; get; }

    /// <summary>
    /// 电子围栏区域
    /// </summary>
    [Display(Name = "区域电子围栏数据"), DisplayName("区域电子围栏数据")]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Polygon FenceArea { set; get; }

    /// <summary>
    /// Only the System.Text.Json ignore attribute is applied, so a Newtonsoft serializer would
    /// still include this point.
    /// </summary>
    [Display(Name = "电子围栏中心点"), DisplayName("电子围栏中心点")]
    [System.Text.Json.Serialization.JsonIgnore]
    public virtual Point Center { set; get; }

    [Display(Name = "地图区域快照"), DisplayName("地图区域快照")]
    [ImageAbsoluteUrl]
    public virtual string Snapshot { set; get; }

    /// <summary>
    /// 编号ID
    /// 第三方数据引入需要集成，本系统自定义为0
    /// </summary>
    [Display(Name = "外部 ID"), DisplayName("外部 ID")] public virtual int OutId { set; get; }

    [Display(Name = "作业大区域 Id"), DisplayName("作业大区域 Id")]
    public virtual long AreaId { get; set; }

    [Display(Name = "作业大区名称"), DisplayName("作业大区名称")]
    public virtual string AreaName { get; set; }

    /// <summary>
    /// IsDisabled and IsDisabledStatistics are independent flags that can be set separately.
    /// </summary>
    [Display(Name = "是否禁用"), DisplayName("是否禁用")]
    public virtual bool IsDisabled { get; set; }

    [Display(Name = "是否禁用统计"), DisplayName("是否禁用统计")]
    public virtual bool IsDisabledStatistics { get; set; }

    [Display(Name = "备注"), DisplayName("备注")]
    public virtual string Notes { get; set; }
}
/// <summary>
/// Exposes the fence and centre as CoordinatePoint values, because the base hides its Polygon and
/// Point from System.Text.Json.
/// </summary>
public class WorkAreaCategoryCorrelationResponse:BaseWorkAreaItemResponse
{
    [Display(Name = "业务类型"), DisplayName("业务类型")]
    public virtual List<Enums.WorkAreaCategory> Categorys { get; set; }

    /// <summary>
    /// Nothing in this class fills this from FenceArea, so it must be assigned separately.
    /// </summary>
    [Display(Name = "区域电子围栏数据"), DisplayName("区域电子围栏数据")]

    public virtual IEnumerable<CoordinatePoint> FenceAreaItems { get; set; }

    /// <summary>
    /// Likewise, this is not derived from Center here.
    /// </summary>
    [Display(Name = "电子围栏中心点"), DisplayName("电子围栏中心点")]
    public virtual CoordinatePoint CenterCoordinate { get; set; }
}

using System.ComponentModel.DataAnnotations;

using Newtonsoft.Json;

using RenneVik.Attributes;

namespace RenneVik.Earthwork.Request;

/// <summary>
/// 接受土方车请求类
/// </summary>
public class ReceiveDumpTruckRequest : IRequest
{
    /// <summary>
    /// Truck id; SetDumpTruckRequest inherits this class, so owner, project and user fields are
    /// hidden there.
    /// </summary>
    [DisplayName("土方车 Id" )]
    public virtual long Id { set; get; }

    /// <summary>
    /// 车牌号
    /// </summary>
    [DisplayName("土方车牌号")]
    public virtual string Number { set; get; }

    /// <summary>
    /// 照片
    /// </summary>
    [DisplayName("土方车照片")]
    [ImageAbsoluteUrl]
    public virtual string Photo { set; get; }

    /// <summary>
    /// 资产编号
    /// </summary>
    [DisplayName("资产编号")]
    public virtual string AssetNo { set; get; }

    /// <summary>
    /// GPS编号
    /// </summary>
    [DisplayName("GPS编号")]
    public virtual string GpsNo { set; get; }

    /// <summary>
    /// 容积
    /// </summary>
    [DisplayName("车辆容积")]
    public virtual decimal CargoCapacity { set; get; }

    /// <summary>
    /// 备注
    /// </summary>
    [DisplayName("备注")]
    public string Notes { get; set; }

    /// <summary>
    /// 所属者
    /// </summary>
    public virtual long OwnerId { set; get; }

    /// <summary>
    /// 项目Id
    /// </summary>
    [DisplayName("项目 Id")]
    public virtual long ProjectId { get; set; }


    /// <summary>
    /// Acting user id; it has no display name and SetDumpTruckRequest hides it from both JSON
    /// serializers.
    /// </summary>
    public virtual long UserId { set; get; }
}

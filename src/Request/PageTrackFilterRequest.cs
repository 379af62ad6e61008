/*
 * Extends the date filter with a truck id, a set of transport categories and an IsAll flag.
 */
using System.Collections.Generic;

using RenneVik.Enums;
using RenneVik.Request;

namespace RenneVik.Earthwork.Request;
public class PageTrackFilterRequest : DateFilterRequest
{
    /// <summary>
    /// 车辆标识
    /// </summary>
    [DisplayName("车辆ID")]
    public virtual long DumpTruckId { get; set; }

    /// <summary>
    ///  作业类型
    /// </summary>
    [DisplayName("业务类型")]
    public virtual IEnumerable<TransportCategory> Category { get; set; }


    /// <summary>
    /// The initializer sets it to true, so it stays true unless a caller assigns false.
    /// </summary>
    [DisplayName("是否获取全部")]
    public virtual bool IsAll { get; set; }=true;
}

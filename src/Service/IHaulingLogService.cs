using System.ComponentModel;

using DotNetCore.CAP;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using RenneVik.Core;
using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Enums;
using RenneVik.Request;
using RenneVik.Service;

namespace RenneVik.Earthwork.Service;

/// <summary>
/// 土方运输日志服务接口
/// </summary>
[Description("土方运输日志服务接口")]
public interface IHaulingLogService : IService
{
    /// <summary>
    /// 分页获取作业流水
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("分页获取作业流水")]
    Task<IPagedList<WorkflowResponse>> GetWorkflowPageAsync(DateFilterRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取总作业量以及待确认数
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取总作业量以及待确认数")]
    Task<ValueText<decimal, int>> GetTotalVolumeAsync(PageTrackFilterRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 分页获取作业轨迹
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("分页获取作业轨迹")]
    Task<IPagedList<WorkTrajectoryResponse>> GetWorkTrajectoryPageAsync(PageTrackFilterRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 修正运输记录的业务类型
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("修正运输记录的业务类型")]
    Task<bool> SetCategoryAsync([FromBody] KeyValuePair<long, TransportCategory> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 修正运输记录的确认操作
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("修正运输记录的确认操作")]
    Task<bool> SetComfirmAsync([FromBody] KeyValuePair<long, bool> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 导出运输记录
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("导出运输记录")]
    Task<FileResult> ExportWorkTrajectoryPageAsync(PageTrackFilterRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 解析土方运输轨迹记录
    /// </summary>
    /// <returns></returns>
    [DisplayName("解析土方运输轨迹记录")]
    Task<IEnumerable<AnalyzeHaulingLogResponse>> AnalyzeHaulingAsync(string deviceId, CancellationToken cancellationToken = default);

    /// <summary>
    ///  解析土方运输的运距/油耗
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("解析土方运输的运距/油耗")]
    Task AnalyzeOilManHourByTimeAsync(AnalyzeHaulingLogResponse request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取土方运输日志分页列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取土方运输日志分页列表")]
    Task<IPagedList<HaulingLogItemResponse>> PageAsync(PageHaulingLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取土方运输日志列表
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取土方运输日志列表")]
    Task<IEnumerable<HaulingLogItemResponse>> GetListAsync(ListHaulingLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 获取单条土方运输日志对象实例
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("获取单条土方运输日志对象实例")]
    Task<HaulingLogResponse> GetAsync(KeyHaulingLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 设置土方运输日志
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("设置土方运输日志")]
    Task<bool> SetAsync(SetHaulingLogRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 同步土方运输日志
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("同步土方运输日志")]
    Task<bool> SyncAsync(SyncRequest<SetHaulingLogRequest> request, CancellationToken cancellationToken = default);

    /// <summary>
    /// 删除土方运输日志
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">异步取消标记</param>
    /// <returns></returns>
    [DisplayName("删除土方运输日志")]
    Task<bool> DeleteAsync(KeyHaulingLogRequest request, CancellationToken cancellationToken = default);
}

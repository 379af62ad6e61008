using System.ComponentModel;

using DotNetCore.CAP;

using Furion.DependencyInjection;

using RenneVik.Earthwork.Request;
using RenneVik.Earthwork.Response;
using RenneVik.Request;

namespace RenneVik.Earthwork.Service
{
    /// <summary>
    /// 区域统计订阅服务接口
    /// </summary>
    [Description("区域统计订阅服务接口")]
    public interface IWorkAreaStatsSubscriberService : ISingleton, ICapSubscribe
    {
        /// <summary>
        /// 刷新指定日期的区域统计数据
        /// </summary>
        /// <param name="date">统计日期</param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("刷新指定日期的区域统计数据")]
        Task RefreshAsync(DateTime date, CancellationToken cancellationToken = default);

        /// <summary>
        /// 设置区域统计
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SetAsync(SetWorkAreaStatsRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 同步区域统计
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task SyncAsync(SyncRequest<SetWorkAreaStatsRequest> request, CancellationToken cancellationToken = default);

        /// <summary>
        /// 删除区域统计
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="cancellationToken">异步取消标记</param>
        /// <returns></returns>
        Task DeleteAsync(KeyWorkAreaStatsRequest request, CancellationToken cancellationToken = default);
    }
}

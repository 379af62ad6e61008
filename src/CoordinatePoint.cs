/*
 * Converts a sequence of points carrying X, Y, Z and M values into a NetTopologySuite polygon:
 * each point becomes a four-ordinate coordinate, the ring is closed by repeating the first
 * coordinate when needed, and a shared factory with SRID 4326 builds the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NetTopologySuite.Geometries;

namespace RenneVik.Earthwork;

public class CoordinatePoint
{
    /// <summary>
    /// 横坐标
    /// </summary>
    [DisplayName("横坐标")]
    public virtual double X { get; set; }
    /// <summary>
    /// 纵坐标
    /// </summary>
    [DisplayName("纵坐标")]
    public virtual double Y { get; set; }
    /// <summary>
    /// 高程坐标
    /// </summary>
    [DisplayName("高程坐标")]
    public virtual double Z { get; set; }
    /// <summary>
    /// 测量值
    /// </summary>
    [DisplayName("测量值")]
    public virtual double M { get; set; }
}

public static class ObjectExtentions
{

    /// <summary>
    /// Shared by every call, so all polygons built here carry the same precision model and SRID.
    /// </summary>
    internal static readonly GeometryFactory factory = new GeometryFactory(new PrecisionModel(), 4326);
    public static Polygon ToGeoPolygon(this IEnumerable<CoordinatePoint> source)
    {
        if (!source.HasVal())
        {
            throw new ArgumentNullException(nameof(source), "Fences cannot be null or empty.");
        }
        var coordinates = source.Select(p => new CoordinateZM(p.X, p.Y, p.Z, p.M)).ToArray();

        // 确保首尾节点相同以形成闭合多边形
        CoordinateZM first = coordinates.First();
        CoordinateZM last = coordinates.Last();
        if (!first.Equals(last))
        {
            // 如果首尾不同，则添加首节点到末尾以闭合多边形
            // Example: points A, B, C become the ring A, B, C, A.
            coordinates = coordinates.Concat(new[] { first }).ToArray();
        }

        // 检查是否有足够的坐标形成多边形（至少需要4个坐标，包括闭合点）
        if (coordinates.Length < 4)
        {
            // Two distinct points A, B close to A, B, A, which is only three coordinates, so they
            // stop here; three distinct points reach four and pass.
            throw new ArgumentException("Polygon must have at least 4 coordinates to form a closed shape.", nameof(source));
        }
        return factory.CreatePolygon(coordinates);
    }

}

using System;
using System.Globalization;

using RenneVik.Earthwork;

namespace NetTopologySuite.Geometries;

public static class GeometryExtentions
{
    /// <summary>
    /// Returns only the geometry's first coordinate as a point, so for a line or polygon the
    /// remaining vertices are dropped.
    /// </summary>
    public static CoordinatePoint ToCoordinatePoint(this Geometry geometry)
    {
        // A null geometry fails here with a clear message before Coordinate is read.
        if (geometry == null)
        {
            throw new ArgumentNullException(nameof(geometry), "Geometry cannot be null.");
        }
        return new CoordinatePoint { X = geometry.Coordinate.X, Y = geometry.Coordinate.Y, Z = geometry.Coordinate.Z, M = geometry.Coordinate.M };

    }

    /// <summary>
    /// A point as "lon,lat", the same on every locale; null for no point.
    /// </summary>
    internal static string ToPosition(this Point point)
        => point == null ? null : string.Create(CultureInfo.InvariantCulture, $"{point.X},{point.Y}");
}

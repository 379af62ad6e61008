/*
 * Holds shared name constants and a composite format key with a single {0} placeholder.
 */
namespace RenneVik.Earthwork;

public static class Constant
{
    public const string GroupName = "Earthwork";
    public const string Module = "earthwork";
    public const string VEHICLE_TRACK_KEY = "Gps51:VEHICLE_TRACK_KEY:{0}";
}

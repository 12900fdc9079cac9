/*
 * Which part of the version an update raises, as the example comments show.
 */
namespace Helper_Versioning.DataTypes
{
    public enum UpdateType
    {
        Major, //1.0.0
        Minor, //0.1.0
        Bugfix //0.0.1
    }
}

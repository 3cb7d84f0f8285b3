/*
 * Supplies a padding value that the distributor adds to both sides of a child's measured width.
 */
namespace Tools
{
    public interface IObjectDistributorLayout
    {
        float padding { get; }
    }
}

// Stand-in for the maker's pathfinder nodes, holding the costs the debug labels show. Not the
// library.
namespace Fennelia.Pathfinding
{
    public class Node
    {
        public float GCost { get; set; }
        public float HCost { get; set; }
    }
}

namespace Fennelia.Pathfinding.Internal.Jobs
{
    public struct PathNode
    {
        public float travelCost;
    }
}

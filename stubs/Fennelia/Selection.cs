// Stand-in for the maker's selection marker: a component that selection ignores. Not the library.
using UnityEngine;

namespace Fennelia.Selection
{
    public class SelectableIgnoreBehavior : MonoBehaviour
    {
    }
}

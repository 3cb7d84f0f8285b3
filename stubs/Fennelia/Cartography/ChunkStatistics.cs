// Stand-in for the maker's cartography statistics: per theme, the share of counted cells with each
// terrain type and decoration. Not the library.
using System.Collections.Generic;

namespace Fennelia.Cartography
{
    /// <summary>
    /// Counts cells by theme, type and decoration.
    /// </summary>
    public class ChunkStatistics
    {
        private readonly Dictionary<int, int> _cells = new Dictionary<int, int>();
        private readonly Dictionary<(int theme, int type), int> _types = new Dictionary<(int, int), int>();
        private readonly Dictionary<(int theme, int decoration), int> _decorations = new Dictionary<(int, int), int>();

        public void Clear()
        {
            _cells.Clear();
            _types.Clear();
            _decorations.Clear();
        }

        public void Count(int theme, int type, int decoration)
        {
            _cells[theme] = _cells.GetValueOrDefault(theme) + 1;
            _types[(theme, type)] = _types.GetValueOrDefault((theme, type)) + 1;
            _decorations[(theme, decoration)] = _decorations.GetValueOrDefault((theme, decoration)) + 1;
        }

        /// <summary>
        /// The share (0 to 1) of the theme's counted cells that have the type; 0 for a theme with
        /// no cells.
        /// </summary>
        public float GetTypePercent(int theme, int type) => Share(theme, _types.GetValueOrDefault((theme, type)));

        public float GetDecorationPercent(int theme, int decoration) => Share(theme, _decorations.GetValueOrDefault((theme, decoration)));

        private float Share(int theme, int count)
        {
            var cells = _cells.GetValueOrDefault(theme);
            return cells == 0 ? 0 : (float)count / cells;
        }
    }
}

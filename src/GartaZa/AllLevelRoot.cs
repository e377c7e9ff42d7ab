/*
 * Serializable wrapper that holds a whole list of level configurations.
 */
using System.Collections.Generic;

namespace GartaZa
{
    [System.Serializable]
    public class AllLevelRoot
    {
        public List<LevelConfig> levels;
    }
}

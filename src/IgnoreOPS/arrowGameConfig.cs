/*
 * Holds one row of the ArrowGameConfig table: an id, a level name, the grid's row and column
 * counts, the point spacing and the arrows encoded as a string.
 */
using UnityEngine;
using Newtonsoft.Json;
using PrivoVel.ConfigLoader;

namespace IgnoreOPS
{
    [ConfigKey("ArrowGameConfig", true)]
    public class ArrowGameConfig
    {
        /// <summary>
        /// id
        /// </summary>
        public int id;

        public string levelName;
        public int gridRows;
        public int gridCols;
        public int pointSpacing;
        public string arrows;
    }
}

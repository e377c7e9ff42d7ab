/*
 * Data shapes for a level: its grid size, point spacing and arrows, each arrow having an id, a
 * start point and a path of strings. Fields marked NonSerialized are skipped by Unity
 * serialization, so JsonUtility leaves them at their defaults. Those fields carry runtime state
 * instead, such as FairyGUI components, track positions, offsets and movement progress.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace GartaZa
{
    [System.Serializable]
    public class LevelConfig
    {
        public int levelId;
        public string levelName;
        public int gridRows;
        public int gridCols;
        public int pointSpacing;
        public List<ArrowConfig> arrows;
    }

    [System.Serializable]
    public class ArrowConfig
    {
        public int id;
        public int startPoint;
        /// <summary>
        /// Path steps are stored as strings, and this file does not define their format.
        /// </summary>
        public List<string> path;
        
        [System.NonSerialized] public int endPoint;
        [System.NonSerialized] public string color;
        [System.NonSerialized] public string defaultDir;
        [System.NonSerialized] public List<Vector2> pathPointList;
        [System.NonSerialized] public List<GComponent> lineUnits;
        [System.NonSerialized] public GComponent arrowObj;
        [System.NonSerialized] public bool isMoving = false;
        [System.NonSerialized] public List<Vector2> originalLinePos;
        [System.NonSerialized] public Vector2 originalArrowPos;
        [System.NonSerialized] public List<Vector2> totalTrack;
        [System.NonSerialized] public List<int> lineTrackIndex;
        [System.NonSerialized] public int arrowTrackIndex;
        [System.NonSerialized] public string finalMoveDir;
        [System.NonSerialized] public float movedDistance;
        [System.NonSerialized] public float trackTotalLength;
        [System.NonSerialized] public List<float> lineInitOffsets;
        [System.NonSerialized] public float arrowInitOffset;
        /// <summary>
        /// A Unity Color kept apart from the string color field above.
        /// </summary>
        [System.NonSerialized] public Color runtimeColor;
    }
}

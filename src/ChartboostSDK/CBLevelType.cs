using UnityEngine;

namespace ChartboostSDK 
{
    /// <summary>
    /// Numbering starts at 1, and the values are fixed explicitly.
    /// </summary>
    public enum CBLevelType 
    {
        HIGHEST_LEVEL_REACHED = 1, // stage or expansions
        CURRENT_AREA = 2, // dungeon id, area, etc
        CHARACTER_LEVEL = 3, // level 1, 2, etc.
        OTHER_SEQUENTIAL = 4,
        OTHER_NONSEQUENTIAL = 5
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The puzzle board's kinds of block: FoodN is the coloured block drawn as
/// "puzzle_block_base_tN"; the others are obstacles.
/// </summary>
public static class SBPGamePuzzleDefine
{
    public enum BlockType
    {
        Empty,
        Food1,
        Food2,
        Food3,
        Food4,
        Food5,
        Food6,
        Pickle,
        Clam,
        BoatCar,
        Freeze,
    }

    /// <summary>
    /// The line a special block clears.
    /// </summary>
    public enum BlockOption
    {
        LandscapePang,
        PortraitPang,
        LDigonalPang,
        RDigonalPang,
    }
}

/// <summary>
/// A cell of the puzzle board: column x, row y.
/// </summary>
public class SBPGamePuzzleMapGrid
{
    public int x;
    public int y;

    public SBPGamePuzzleMapGrid(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}

public static class SBPGamePuzzleTool
{
    /// <summary>
    /// Cells are 76 apart on the 9x9 board, whose centre cell (4, 4) is at the origin.
    /// </summary>
    const float CellPitch = 76;

    /// <summary>
    /// The prefab registered under the key; null when there is none.
    /// </summary>
    public static GameObject GetObjectFromPool(string key, Dictionary<string, GameObject> pool)
    {
        GameObject prefab;
        return pool.TryGetValue(key, out prefab) ? prefab : null;
    }

    /// <summary>
    /// The cell's position in the board's effect zone, at depth z.
    /// </summary>
    public static Vector3 GetBlockScreenPosition(SBPGamePuzzleMapGrid grid, float z)
    {
        return new Vector3((grid.x - 4) * CellPitch, (4 - grid.y) * CellPitch, z);
    }
}

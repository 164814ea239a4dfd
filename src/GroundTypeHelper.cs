/*
 * Turns a ground name into a GroundType and sorts ground types into the groups the game checks.
 * The groups overlap: Bunker_OB counts as both bunker and out of bounds, so both predicates are
 * true for it.
 */
using System;
using UnityEngine;

public static class GroundTypeHelper
{
    /// <summary>
    /// Enum.IsDefined with a string compares member names exactly and is case-sensitive, so
    /// "fairway" fails and falls through to the exception. A null name makes IsDefined throw
    /// ArgumentNullException instead.
    /// </summary>
    public static GroundType GetByName(string name)
    {
        if (Enum.IsDefined(typeof(GroundType), name))
        {
            return (GroundType)Enum.Parse(typeof(GroundType), name);
        }

        throw new Exception("GroundType [" + name + "] not found");
    }

    public static bool IsFairwayGround(GroundType type)
    {
        return type == GroundType.Tee
           || type == GroundType.Fairway
           || type == GroundType.Green
           || type == GroundType.Collar;
    }

    public static bool IsBunkerGround(GroundType type)
    {
        return type == GroundType.Bunker
           || type == GroundType.WaterBunker
           || type == GroundType.Bunker_OB;
    }

    public static bool IsWaterBunkerGround(GroundType type)
    {
        return type == GroundType.WaterBunker;
    }

    public static bool IsOutObBoundGround(GroundType type)
    {
        return type == GroundType.OutOfBound
           || type == GroundType.Stone_OB
           || type == GroundType.Wood_OB
           || type == GroundType.Iron_OB
           || type == GroundType.Bunker_OB;
    }

    /// <summary>
    /// Covers every out-of-bounds kind plus WaterHazard; WaterBunker is a bunker but not a penalty.
    /// </summary>
    public static bool IsPenaltyGround(GroundType type)
    {
        return IsOutObBoundGround(type) || type == GroundType.WaterHazard;
    }

    public static bool IsBounceGround(GroundType type)
    {
        return type == GroundType.Bounce;
    }

    public static bool IsWaterfallGround(GroundType type)
    {
        return type == GroundType.Waterfall;
    }
}

/*
 * Caches each AnimationState value's enum name in a dictionary keyed by its integer value, so
 * AsString is a single lookup.
 */
using System;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
public static class AnimationStateExtensions
{
    static Dictionary<int, string> animationStatesAsStrings;
    static AnimationStateExtensions()
    {
        animationStatesAsStrings = new Dictionary<int, string>();
        foreach (AnimationState stateValue in Enum.GetValues(typeof(AnimationState)))
        {
            // Add throws if two enum members share a value, which would make the static
            // constructor fail.
            animationStatesAsStrings.Add((int)stateValue, Enum.GetName(typeof(AnimationState), stateValue));
        }
    }

    public static string AsString(this AnimationState state)
    {
        // A value not declared in the enum throws KeyNotFoundException.
        return animationStatesAsStrings[(int)state];
    }
}
}

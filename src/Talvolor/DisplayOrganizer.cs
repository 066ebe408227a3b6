/*
 * Defines shared enums for axes, layout orientation and nine-point anchor positions.
 */
using UnityEngine;
using Talvolor;

namespace Talvolor {
    public enum Axis{X, Y, Z};

    public enum Orientation{Horizontal, Vertical};

    public enum Positioning {LeftUp, MiddleUp, RightUp, LeftCenter, MiddleCenter, RightCenter, LeftDown, MiddleDown, RightDown};
}

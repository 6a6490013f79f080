/*
 * Declares the axis and the kind of transform change shared by the animation and tracking
 * components.
 */
using UnityEngine;

public enum AnimationAxis
{
    x,
    y,
    z
}
public enum AnimationType
{
    rotate,
    translate,
    scale,
    none
}

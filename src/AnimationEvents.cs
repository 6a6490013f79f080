/*
 * Holds an inclusive value range and the events to raise when a before/after pair of values
 * crosses into or out of it.
 */
using UnityEngine;
using UnityEngine.Events;


public class AnimationEventContainer : MonoBehaviour
{
    public AnimationEvent OnEnterRange;
    public AnimationEvent OnExitRange;

    public float minValue;
    public float maxValue;

    public bool DidEnterRange(float valBefore, float valAfter)
    {
        return !IsWithinRange(valBefore) && IsWithinRange(valAfter);
    }

    public bool DidExitRange(float valBefore, float valAfter)
    {
        return IsWithinRange(valBefore) && !IsWithinRange(valAfter);
    }

    public bool IsWithinRange(float val)
    {
        // Both ends are inclusive, so with a range of 0.2–0.5, moving from 0.1 to 0.2 counts as
        // entering.
        return val >= minValue && val <= maxValue;
    }
}

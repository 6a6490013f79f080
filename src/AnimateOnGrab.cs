/*
 * Drives every listed AnimatedTransformChild to 1 on the frame the tracked object becomes held and
 * to 0 on the frame it is let go, so the animation fires only on those two edges.
 */
using System.Collections.Generic;
using UnityEngine;
using FistVR;

public class AnimateOnGrab : MonoBehaviour
{
    public FVRInteractiveObject trackedObject;
    public List<AnimatedTransformChild> animatedChildren = new List<AnimatedTransformChild>();
    /// <summary>
    /// Last frame's held state; because it starts false, an object already held on the first frame
    /// still triggers Animate(1).
    /// </summary>
    private bool prevGrabbed = false;

    void Update()
    {
        if (trackedObject.IsHeld)
        {
            if (!prevGrabbed)
            {
                foreach (AnimatedTransformChild child in animatedChildren)
                {
                    child.Animate(1);
                }
            }
            prevGrabbed = true;
        }
        else
        {
            if(prevGrabbed)
            {
                foreach (AnimatedTransformChild child in animatedChildren)
                {
                    child.Animate(0);
                }
            }
            prevGrabbed = false;
        }
    }
    
}

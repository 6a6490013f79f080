/*
 * Each frame reads the followed bolt's rear-to-fore lerp value and passes it to every listed
 * AnimatedClosedBoltChild only when it has changed since the last frame; AnimateManually pushes a
 * chosen value to them regardless.
 */
using System.Collections.Generic;
using UnityEngine;
using FistVR;

public class AnimatedClosedBoltComponent : MonoBehaviour
{
    public ClosedBolt followedBolt;
    private float t;

    public List<AnimatedClosedBoltChild> childAnimated = new List<AnimatedClosedBoltChild>();

    private float prevT = 0;

    void Update()
    {
        t = followedBolt.GetBoltLerpBetweenRearAndFore();

        if(t != prevT)
        {
            foreach (AnimatedClosedBoltChild child in childAnimated)
            {
                child.Animate(t);
            }
        }

        prevT = t;

    }

    public void AnimateManually(float t)
    {
        foreach (AnimatedClosedBoltChild child in childAnimated)
        {
            child.Animate(t);
        }
    }
}

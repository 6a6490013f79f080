/*
 * Integrates a velocity and an acceleration into a 0–1 value each frame and forwards it to the
 * listed AnimatedTransformChild components when it changes; SetVelocity and SetAcceleration steer
 * it from outside.
 */
using System.Collections.Generic;
using UnityEngine;
using FistVR;
using BepInEx;

public class AnimationDriver : MonoBehaviour
{
    public float animationVel;
    public float animationAccel;

    [HideInInspector] public float t;
    
    [Header("Animated Children")]
    public List<AnimatedTransformChild> childAnimated = new List<AnimatedTransformChild>();

    private float prevT = 0;

    void Update()
    {
        UpdateVelocity();

        if(t != prevT)
        {
            foreach (AnimatedTransformChild child in childAnimated)
            {
                child.Animate(t);
            }
        }

        prevT = t;

    }

    private void UpdateVelocity()
    {
        animationVel += animationAccel * Time.deltaTime;
        // Velocity is added once per frame with no deltaTime factor, so at velocity 0.1, t goes
        // from 0 to 1 in ten frames.
        t += animationVel;

        // Reaching either end clamps t and zeroes velocity, but acceleration starts rebuilding
        // velocity on the next frame.
        if(t <= 0)
        {
            animationVel = 0;
            t = 0;
        }
        else if(t >= 1)
        {
            animationVel = 0;
            t = 1;
        }

    }

    public void SetVelocity(float v)
    {
        animationVel = v;
    }

    public void SetAcceleration(float a)
    {
        animationAccel = a;
    }
}

/*
 * Each frame, ejects the gun's magazine as soon as it holds no rounds and zeroes the ejected
 * magazine's velocity.
 */
using UnityEngine;
using FistVR;

public class ClosedBoltImmediateEjectOnEmpty : MonoBehaviour
{
    public FVRFireArm trackedGun;

    // Update is called once per frame
    void Update()
    {
        if(trackedGun.Magazine != null && trackedGun.Magazine.m_numRounds < 1)
        {
            var mag = trackedGun.Magazine;
            trackedGun.EjectMag(false);
            mag.RootRigidbody.velocity = Vector3.zero;
        }
    }
}

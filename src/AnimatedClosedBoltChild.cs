/*
 * Poses one part from a 0–1 value, either as a local rotation about one axis lerped between two
 * angles, or as a world position lerped between two marker transforms.
 */
using UnityEngine;

public class AnimatedClosedBoltChild : MonoBehaviour
{
    [Header("Animation Properties")]
    public AnimationAxis rotationAxis;
    public AnimationType animationType;

    [Header("Rotation Properties")]
    public float minRotation;

    public float maxRotation;

    [Header("Translation Properties")]
    public Transform forwardPosition;

    public Transform backwardPosition;

    /// <summary>
    /// Rotation replaces the whole local rotation and zeroes the other two axes; for example, t =
    /// 0.5 with angles 0 and 90 gives 45 degrees on the chosen axis.
    /// </summary>
    public void Animate(float t)
    {
        if(animationType == AnimationType.rotate)
        {
            if(rotationAxis == AnimationAxis.x)
            {
                transform.localRotation = Quaternion.Euler(Mathf.Lerp(minRotation, maxRotation, t), 0, 0);
                
            }
            if(rotationAxis == AnimationAxis.y)
            {
                transform.localRotation = Quaternion.Euler(0, Mathf.Lerp(minRotation, maxRotation, t), 0);  
            }
            if(rotationAxis == AnimationAxis.z)
            {
                transform.localRotation = Quaternion.Euler(0, 0, Mathf.Lerp(minRotation, maxRotation, t));
            }
            
        }
        else if(animationType == AnimationType.translate)
        {
            // t = 0 puts the part on forwardPosition and t = 1 on backwardPosition.
            transform.position = Vector3.Lerp(forwardPosition.position, backwardPosition.position, t);
        }
    }

}

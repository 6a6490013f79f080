using System.Collections.Generic;
using UnityEngine;

public class AnimatedTransformTracker : MonoBehaviour
{
    [Header("Tracked Properties")]
    public Transform trackedTransform;
    public AnimationType trackedType;
    public AnimationAxis trackedAxis;

    [Header("Tacked Value Range")]
    public float minValue;
    public float maxValue;

    [Range(0f,1f)] public float t;

    [Header("Animated Children")]
    public List<AnimatedTransformChild> childAnimated = new List<AnimatedTransformChild>();

    private float prevT = 0;

    void Update()
    {
        t = GetTrackedValue();

        if (t != prevT)
        {
            foreach (AnimatedTransformChild child in childAnimated)
            {
                child.Animate(t);
            }
        }

        prevT = t;

    }

    public float GetTrackedValue()
    {
        if(trackedType == AnimationType.rotate)
        {
            if(trackedAxis == AnimationAxis.x)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localRotation.eulerAngles.x);
            }
            if(trackedAxis == AnimationAxis.y)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localRotation.eulerAngles.y);
            }
            if(trackedAxis == AnimationAxis.z)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localRotation.eulerAngles.z);
            }
        }
        else if(trackedType == AnimationType.translate)
        {
            if(trackedAxis == AnimationAxis.x)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localPosition.x);
            }
            if(trackedAxis == AnimationAxis.y)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localPosition.y);
            }
            if(trackedAxis == AnimationAxis.z)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localPosition.z);
            }
        }
        else if(trackedType == AnimationType.scale)
        {
            if(trackedAxis == AnimationAxis.x)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localScale.x);
            }
            if(trackedAxis == AnimationAxis.y)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localScale.y);
            }
            if(trackedAxis == AnimationAxis.z)
            {
                return Mathf.InverseLerp(minValue, maxValue, trackedTransform.localScale.z);
            }
        }

        return t;
    }

    public void AnimateDirectly(float t)
    {
        if(trackedType == AnimationType.rotate)
        {
            AnimateRotationDirectly(t);
        }
        else if(trackedType == AnimationType.translate)
        {
            AnimatePositionDirectly(t);
        }
        else if(trackedType == AnimationType.scale)
        {
            AnimateScaleDirectly(t);
        }
        else if(trackedType == AnimationType.none)
        {
            this.t = t;
        }

        foreach (AnimatedTransformChild child in childAnimated)
        {
            child.Animate(t);
        }
    }

    private void AnimateRotationDirectly(float t)
    {
        Vector3 rotation = trackedTransform.localRotation.eulerAngles;

        if(trackedAxis == AnimationAxis.x)
        {
            rotation.x = Mathf.Lerp(minValue, maxValue, t);
            rotation.y = 0;
            rotation.z = 0;
        }
        else if(trackedAxis == AnimationAxis.y)
        {
            rotation.x = 0;
            rotation.y = Mathf.Lerp(minValue, maxValue, t);
            rotation.z = 0;
        }
        else if(trackedAxis == AnimationAxis.z)
        {
            rotation.x = 0;
            rotation.y = 0;
            rotation.z = Mathf.Lerp(minValue, maxValue, t);
        }

        trackedTransform.localRotation = Quaternion.Euler(rotation);
    }

    private void AnimatePositionDirectly(float t)
    {
        Vector3 position = trackedTransform.localPosition;

        if(trackedAxis == AnimationAxis.x)
        {
            position.x = Mathf.Lerp(minValue, maxValue, t);
        }
        else if(trackedAxis == AnimationAxis.y)
        {
            position.y = Mathf.Lerp(minValue, maxValue, t);
        }
        else if(trackedAxis == AnimationAxis.z)
        {
            position.z = Mathf.Lerp(minValue, maxValue, t);
        }

        trackedTransform.localPosition = position;
    }

    private void AnimateScaleDirectly(float t)
    {
        Vector3 scale = trackedTransform.localScale;

        if(trackedAxis == AnimationAxis.x)
        {
            scale.x = Mathf.Lerp(minValue, maxValue, t);
        }
        else if(trackedAxis == AnimationAxis.y)
        {
            scale.y = Mathf.Lerp(minValue, maxValue, t);
        }
        else if(trackedAxis == AnimationAxis.z)
        {
            scale.z = Mathf.Lerp(minValue, maxValue, t);
        }

        trackedTransform.localScale = scale;
    }

#if UNITY_EDITOR
    void OnDrawGizmos()
    {
        UnityEditor.Handles.color = Color.red;

        if(trackedType == AnimationType.rotate)
        {
            if(trackedAxis == AnimationAxis.x)
            {
                Vector3 endDir = Quaternion.AngleAxis(minValue, trackedTransform.right) * trackedTransform.parent.up;    
                UnityEditor.Handles.DrawSolidArc(trackedTransform.position, trackedTransform.right, endDir, Mathf.Abs(maxValue - minValue), .2f);
            }
            else if(trackedAxis == AnimationAxis.y)
            {
                Vector3 endDir = Quaternion.AngleAxis(minValue, trackedTransform.up) * trackedTransform.parent.forward;    
                UnityEditor.Handles.DrawSolidArc(trackedTransform.position, trackedTransform.up, endDir, Mathf.Abs(maxValue - minValue), .2f);
            }
            else if(trackedAxis == AnimationAxis.z)
            {
                Vector3 endDir = Quaternion.AngleAxis(minValue, trackedTransform.forward) * trackedTransform.parent.up;    
                UnityEditor.Handles.DrawSolidArc(trackedTransform.position, trackedTransform.forward, endDir, Mathf.Abs(maxValue - minValue), .2f);
            }
        }
    }
#endif

}

using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class AnimationEvent : UnityEvent<float> { }

public class AnimatedTransformChild : MonoBehaviour
{
    [Header("Animation Properties")]
    public AnimationAxis animationAxis;

    public AnimationType animationType;

    public bool useTransformsToAnimate;

    [Header("Animation Values")]
    public float minValue;

    public float maxValue;

    [Header("Animation Positions")]
    public Transform minPosition;

    public Transform maxPosition;

    [HideInInspector] public float t;

    private float prevT;

    public List<AnimationEventContainer> events = new List<AnimationEventContainer>();

    public void Animate(float t)
    {
        this.t = t;

        HandleAnimationEvents(prevT, t);

        if (useTransformsToAnimate)
        {
            AnimateUsingTransforms(t);
        }
        else
        {
            AnimateUsingValues(t);
        }

        prevT = t;

    }

    public void HandleAnimationEvents(float valBefore, float valAfter)
    {
        foreach (AnimationEventContainer evt in events)
        {
            if (evt.DidEnterRange(valBefore, valAfter))
            {
                Debug.Log("Entered Range");
                evt.OnEnterRange.Invoke(valAfter);
            }
            else if (evt.DidExitRange(valBefore, valAfter))
            {
                Debug.Log("Exited Range");
                evt.OnExitRange.Invoke(valAfter);
            }
        }
    }

    private void AnimateUsingValues(float t)
    {
        if(animationType == AnimationType.rotate)
        {
            if(animationAxis == AnimationAxis.x)
            {
                transform.localRotation = Quaternion.Euler(Mathf.Lerp(minValue, maxValue, t), 0, 0);
                
            }
            if(animationAxis == AnimationAxis.y)
            {
                transform.localRotation = Quaternion.Euler(0, Mathf.Lerp(minValue, maxValue, t), 0);  
            }
            if(animationAxis == AnimationAxis.z)
            {
                transform.localRotation = Quaternion.Euler( 0, 0, Mathf.Lerp(minValue, maxValue, t));
            }
            
        }
        else if(animationType == AnimationType.translate)
        {
            if(animationAxis == AnimationAxis.x)
            {
                transform.localPosition = new Vector3( Mathf.Lerp(minValue, maxValue, t), 0 ,0);
            }
            if(animationAxis == AnimationAxis.y)
            {
                transform.localPosition = new Vector3( 0, Mathf.Lerp(minValue, maxValue, t) ,0);
            }
            if(animationAxis == AnimationAxis.z)
            {
                transform.localPosition = new Vector3( 0, 0, Mathf.Lerp(minValue, maxValue, t));
            }
        }
        else if(animationType == AnimationType.scale)
        {
            if(animationAxis == AnimationAxis.x)
            {
                transform.localScale = new Vector3( Mathf.Lerp(minValue, maxValue, t), 1, 1);
            }
            if(animationAxis == AnimationAxis.y)
            {
                transform.localScale = new Vector3( 1, Mathf.Lerp(minValue, maxValue, t), 1);
            }
            if(animationAxis == AnimationAxis.z)
            {
                transform.localScale = new Vector3( 1, 1, Mathf.Lerp(minValue, maxValue, t));
            }
        }
    }

    private void AnimateUsingTransforms(float t)
    {
        if(animationType == AnimationType.rotate)
        {
            transform.rotation = Quaternion.Lerp(minPosition.rotation, maxPosition.rotation, t);
        }
        else if(animationType == AnimationType.translate)
        {
            transform.position = Vector3.Lerp(minPosition.position, maxPosition.position, t);
        }
        else if(animationType == AnimationType.scale)
        {
            transform.localScale = Vector3.Lerp(minPosition.localScale, maxPosition.localScale, t);
        }
    }

#if UNITY_EDITOR
    private void OnDrawGizmos()
    {
        UnityEditor.Handles.color = Color.cyan;

        if(useTransformsToAnimate)
        {
            if (animationType == AnimationType.translate)
            {
                UnityEditor.Handles.DrawLine(minPosition.position, maxPosition.position);

                UnityEditor.Handles.color = Color.yellow;

                foreach (AnimationEventContainer evt in events)
                {
                    Vector3 start = Vector3.Lerp(minPosition.position, maxPosition.position, evt.minValue);
                    Vector3 end = Vector3.Lerp(minPosition.position, maxPosition.position, evt.maxValue);
                    Vector3 lineDir = (minPosition.position - maxPosition.position).normalized;
                    Vector3 crossDir = Vector3.Cross(lineDir, Vector3.up).normalized;

                    if(crossDir.magnitude == 0)
                    {
                        crossDir = Vector3.right;
                    }

                    UnityEditor.Handles.DrawSolidArc(start, lineDir, crossDir, 360, 0.01f);
                    UnityEditor.Handles.DrawSolidArc(end, lineDir, crossDir, 360, 0.01f);

                    UnityEditor.Handles.DrawLine(start + (crossDir * 0.01f), end + (crossDir * 0.01f));
                }
            }
            
        }

        
    }
#endif
}

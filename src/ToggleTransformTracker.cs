/*
 * Activates or deactivates a list of GameObjects when one axis of a transform's local rotation,
 * position or scale crosses a threshold. Update reads the value through GetTrackedValue and
 * compares it with toggleValue. It switches the objects only when the side changes, which
 * prevEnabled remembers. By default the objects are active below the threshold; enableWhenGreater
 * makes them active above it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleTransformTracker : MonoBehaviour
{

    [Header("Tracked Properties")]
    public Transform trackedTransform;
    public AnimationType trackedType;
    public AnimationAxis trackedAxis;

    [Header("Toggle Values")]
    [Tooltip("When tracked value greater, component disabled. When value less, component enabled. Inverted when enableWhenGreater is true")]
    public float toggleValue;
    public bool enableWhenGreater;
    /// <summary>
    /// Holds the last value read, and only Update writes it.
    /// </summary>
    private float trackedValue;

    [Header("Toggled Children")]
    public List<GameObject> toggledGameObjects = new List<GameObject>();
    /// <summary>
    /// Starts true, so the objects are assumed active; a value on the disabling side at startup
    /// deactivates them on the first frame.
    /// </summary>
    private bool prevEnabled = true;

    void Update()
    {
        trackedValue = GetTrackedValue();

        // Strict comparisons leave an exactly equal value in the current state; for example, with
        // toggleValue 0.5 and enableWhenGreater false, 0.6 disables, 0.4 re-enables, and 0.5 does
        // neither.
        if(prevEnabled && trackedValue > toggleValue && !enableWhenGreater)
        {
            prevEnabled = false;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(false);
            }
        }
        else if(!prevEnabled && trackedValue < toggleValue && !enableWhenGreater)
        {
            prevEnabled = true;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(true);
            }
        }
        else if(prevEnabled && trackedValue < toggleValue && enableWhenGreater)
        {
            prevEnabled = false;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(false);
            }
        }
        else if(!prevEnabled && trackedValue > toggleValue && enableWhenGreater)
        {
            prevEnabled = true;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rotation is read from eulerAngles, which Unity reports in the 0–360 range, so a pose at -10
    /// degrees comes back as 350 and toggleValue must be given in that range.
    /// </summary>
    public float GetTrackedValue()
    {
        if(trackedType == AnimationType.rotate)
        {
            if(trackedAxis == AnimationAxis.x)
            {
                return trackedTransform.localRotation.eulerAngles.x;
            }
            if(trackedAxis == AnimationAxis.y)
            {
                return trackedTransform.localRotation.eulerAngles.y;
            }
            if(trackedAxis == AnimationAxis.z)
            {
                return trackedTransform.localRotation.eulerAngles.z;
            }
        }
        else if(trackedType == AnimationType.translate)
        {
            if(trackedAxis == AnimationAxis.x)
            {
                return trackedTransform.localPosition.x;
            }
            if(trackedAxis == AnimationAxis.y)
            {
                return trackedTransform.localPosition.y;
            }
            if(trackedAxis == AnimationAxis.z)
            {
                return trackedTransform.localPosition.z;
            }
        }
        else if(trackedType == AnimationType.scale)
        {
            if(trackedAxis == AnimationAxis.x)
            {
                return trackedTransform.localScale.x;
            }
            if(trackedAxis == AnimationAxis.y)
            {
                return trackedTransform.localScale.y;
            }
            if(trackedAxis == AnimationAxis.z)
            {
                return trackedTransform.localScale.z;
            }
        }

        // Reached with type none, which makes the tracked value 0.
        return 0;
    }
    
}

/*
 * Shows or hides a list of GameObjects depending on whether a folding stock's rotation angle is
 * above or below a threshold. By default the objects are active below it, and enableWhenGreater
 * flips that. Changes happen only when the angle switches sides, which prevEnabled tracks.
 */
using System.Collections.Generic;
using UnityEngine;
using FistVR;

public class ToggleStockXTracker : MonoBehaviour
{
    public FVRFoldingStockXAxis trackedStock;

    [Header("Toggle Values")]
    [Tooltip("When tracked value greater, component disabled. When value less, component enabled. Inverted when enableWhenGreater is true")]
    public float toggleValue;
    public bool enableWhenGreater;

    [Header("Toggled Children")]
    public List<GameObject> toggledGameObjects = new List<GameObject>();
    /// <summary>
    /// Starts true, so the objects are assumed active; if the angle starts on the disabling side,
    /// they are switched off on the first frame.
    /// </summary>
    private bool prevEnabled = true;

    void Update()
    {
        // Strict comparisons mean an angle exactly equal to toggleValue changes nothing.
        if(prevEnabled && trackedStock.rotAngle > toggleValue && !enableWhenGreater)
        {
            prevEnabled = false;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(false);
            }
        }
        else if(!prevEnabled && trackedStock.rotAngle < toggleValue && !enableWhenGreater)
        {
            prevEnabled = true;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(true);
            }
        }
        else if(prevEnabled && trackedStock.rotAngle < toggleValue && enableWhenGreater)
        {
            prevEnabled = false;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(false);
            }
        }
        else if(!prevEnabled && trackedStock.rotAngle > toggleValue && enableWhenGreater)
        {
            prevEnabled = true;
            foreach (GameObject obj in toggledGameObjects)
            {
                obj.SetActive(true);
            }
        }
    }

    

}

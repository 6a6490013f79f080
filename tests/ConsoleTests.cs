/*
 * Runs checks whose result is console text. Output swaps Console.Out for a StringWriter around an
 * action and puts the old writer back in finally, even if the action throws. The tests cover
 * finding the plugin by its attribute and its OtherLoader registration, a range's enter and exit
 * events with their log lines, DynamicMethodCaller's Awake, and the shapes the gizmos print
 * through Handles.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using BepInEx;
using UnityEngine;
using Xunit;

// Every test that reads the console is here, so that no two redirect it at once.
public class ConsoleTests
{
    static string Output(Action action)
    {
        StringWriter writer = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }

    [Fact]
    public void PluginIsFoundByItsAttributeAndRegistersTheBundle()
    {
        // Single, unlike First in Program, fails unless exactly one type carries BepInPlugin.
        Type pluginType = typeof(AnimateOnGrab).Assembly.GetTypes().Single(type => type.IsDefined(typeof(BepInPlugin), false));
        BepInPlugin plugin = pluginType.GetCustomAttribute<BepInPlugin>();
        Assert.Equal(new[] { "Pellelia.vz_38", "vz_38", "1.0.0" }, new[] { plugin.GUID, plugin.Name, plugin.Version });

        // AddComponent<T> is closed over the runtime type by reflection; Awake runs inside it, so
        // the registration is captured here.
        string output = Output(() => typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(pluginType).Invoke(new GameObject("BepInEx"), null));

        string folder = Path.GetDirectoryName(pluginType.Assembly.Location);
        // The bundle folder is the directory of the plugin's own assembly, with no dependencies
        // and vz38 in the any list.
        Assert.Contains("OtherLoader: Pellelia.vz_38 registered from " + folder + ", after [], loads first [], any [vz38], last []", output);
    }

    [Fact]
    public void RangeEventsFireOnEnteringAndLeavingOnly()
    {
        AnimatedTransformChild child = new GameObject("Child").AddComponent<AnimatedTransformChild>();
        AnimationEventContainer range = child.gameObject.AddComponent<AnimationEventContainer>();
        range.minValue = 0.5f;
        range.maxValue = 0.8f;
        child.events.Add(range);
        List<string> calls = new List<string>();
        range.OnEnterRange.AddListener(t => calls.Add("enter " + t));
        range.OnExitRange.AddListener(t => calls.Add("exit " + t));

        // Over [0.5, 0.8], 0.5 enters, with the lower end counting as inside; 0.75 stays inside
        // and fires nothing; 0.9 leaves. Each listener gets the t that crossed, and each crossing
        // prints one line.
        string entering = Output(() => child.Animate(0.5f));
        string staying = Output(() => child.Animate(0.75f));
        string leaving = Output(() => child.Animate(0.9f));

        Assert.Equal(new[] { "enter 0.5", "exit 0.9" }, calls);
        Assert.Equal("Entered Range" + Environment.NewLine, entering);
        Assert.Equal("", staying);
        Assert.Equal("Exited Range" + Environment.NewLine, leaving);
    }

    [Fact]
    public void DynamicMethodCallsTestMethodOnAwake()
    {
        string output = Output(() => new GameObject("Caller").AddComponent<DynamicMethodCaller>());

        // Adding the component is enough: its Awake prints once.
        Assert.Equal("It was called! 0.5" + Environment.NewLine, output);
    }

    [Fact]
    public void GizmosDrawTheTrackerArcAndTheChildLineWithEventDiscs()
    {
        AnimatedTransformTracker tracker = new GameObject("Tracker").AddComponent<AnimatedTransformTracker>();
        tracker.trackedTransform = new GameObject("Cover").transform;
        tracker.trackedTransform.parent = tracker.transform;
        tracker.trackedAxis = AnimationAxis.z;
        tracker.minValue = 30;
        // For a range of 30 to -60 on z, the red arc starts at up turned 30 degrees about z,
        // (-0.50, 0.87, 0), and spans 90, matching |-60 - 30|, with radius 0.2.
        tracker.maxValue = -60;
        AnimatedTransformChild child = new GameObject("Spring").AddComponent<AnimatedTransformChild>();
        child.animationType = AnimationType.translate;
        child.useTransformsToAnimate = true;
        child.minPosition = new GameObject("Closed").transform;
        child.maxPosition = new GameObject("Open").transform;
        child.maxPosition.position = new Vector3(1, 0, 0);
        AnimationEventContainer range = child.gameObject.AddComponent<AnimationEventContainer>();
        range.minValue = 0.5f;
        range.maxValue = 1;
        child.events.Add(range);

        // Tracker first, then child: the child draws its Closed-to-Open path in cyan, then a
        // yellow disc at each end of the event's [0.5, 1] range, at (0.5, 0, 0) and (1, 0, 0)
        // along that path, then a yellow line between them shifted -0.01 on z; RemoveEmptyEntries
        // drops the empty piece after the last newline.
        string[] shapes = Output(() =>
        {
            tracker.gameObject.SendMessage("OnDrawGizmos");
            child.gameObject.SendMessage("OnDrawGizmos");
        }).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        Assert.Equal(new[]
        {
            "Handles.DrawSolidArc RGBA(1.000, 0.000, 0.000, 1.000) at (0.00, 0.00, 0.00) normal (0.00, 0.00, 1.00) from (-0.50, 0.87, 0.00) angle 90 radius 0.2",
            "Handles.DrawLine RGBA(0.000, 1.000, 1.000, 1.000) from (0.00, 0.00, 0.00) to (1.00, 0.00, 0.00)",
            "Handles.DrawSolidArc RGBA(1.000, 1.000, 0.000, 1.000) at (0.50, 0.00, 0.00) normal (-1.00, 0.00, 0.00) from (0.00, 0.00, -1.00) angle 360 radius 0.01",
            "Handles.DrawSolidArc RGBA(1.000, 1.000, 0.000, 1.000) at (1.00, 0.00, 0.00) normal (-1.00, 0.00, 0.00) from (0.00, 0.00, -1.00) angle 360 radius 0.01",
            "Handles.DrawLine RGBA(1.000, 1.000, 0.000, 1.000) from (0.50, 0.00, -0.01) to (1.00, 0.00, -0.01)",
        }, shapes);
    }
}

// Does the hosts' part: BepInEx loads the plugin, H3VR runs the gun's components
// each frame as its prefab holds them, and the editor's scene view draws the gizmos.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx;
using FistVR;
using UnityEngine;

// Every object made through Make is kept here in creation order; only these get Update each frame
// and OnDrawGizmos at the end, so the BepInEx_Manager object below gets neither.
List<GameObject> objects = new List<GameObject>();
GameObject Make(string name, Transform parent)
{
    GameObject obj = new GameObject(name);
    obj.transform.parent = parent;
    objects.Add(obj);
    return obj;
}

// BepInEx: finds the plugin by its attribute and adds it to a GameObject; its Awake registers the bundle.
Type pluginType = typeof(vz_38Plugin).Assembly.GetTypes().First(type => type.IsDefined(typeof(BepInPlugin), false));
BepInPlugin plugin = pluginType.GetCustomAttribute<BepInPlugin>();
Console.WriteLine("BepInEx: loading " + plugin.GUID + " (" + plugin.Name + " " + plugin.Version + ")");
// AddComponent<T> needs its type at compile time, so the method is closed over the found type by
// reflection; the engine's AddComponent calls Awake at once, so the registration line prints
// before any frame.
typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(pluginType).Invoke(new GameObject("BepInEx_Manager"), null);

// H3VR: the gun as its prefab holds it.
GameObject gun = Make("VZ-38", null);
FVRInteractiveObject grabbable = gun.AddComponent<FVRInteractiveObject>();
FVRFireArm fireArm = gun.AddComponent<FVRFireArm>();
GameObject magazineObject = Make("Magazine", null);
FVRFireArmMagazine magazine = magazineObject.AddComponent<FVRFireArmMagazine>();
// One round to start; frame 5 empties it, and ClosedBoltImmediateEjectOnEmpty then ejects the
// magazine and zeroes this velocity, which starts non-zero so that the stop shows in the output.
magazine.m_numRounds = 1;
magazine.RootRigidbody = magazineObject.AddComponent<Rigidbody>();
magazine.RootRigidbody.velocity = new Vector3(0, 0, 1);
fireArm.Magazine = magazine;
gun.AddComponent<ClosedBoltImmediateEjectOnEmpty>().trackedGun = fireArm;

AnimatedTransformChild grip = Make("Grip Safety", gun.transform).AddComponent<AnimatedTransformChild>();
grip.animationType = AnimationType.rotate;
// Holding the gun turns the grip to -15, printed as 345 because eulerAngles wrap into [0, 360); as
// the grab test shows, it moves only on the frame IsHeld changes.
grip.maxValue = -15;
AnimateOnGrab onGrab = gun.AddComponent<AnimateOnGrab>();
onGrab.trackedObject = grabbable;
onGrab.animatedChildren.Add(grip);

ClosedBolt bolt = Make("Bolt", gun.transform).AddComponent<ClosedBolt>();
AnimatedClosedBoltChild handle = Make("Charging Handle", gun.transform).AddComponent<AnimatedClosedBoltChild>();
handle.animationType = AnimationType.translate;
// Travel 1 in frame 2 puts the handle on Handle Rear, (0, 0, -0.1) under the gun at the origin,
// and travel 0 in frame 3 puts it back on Handle Forward; frames 0 and 1 leave it where it is, as
// the bolt has not moved.
handle.forwardPosition = Make("Handle Forward", gun.transform).transform;
handle.backwardPosition = Make("Handle Rear", gun.transform).transform;
handle.backwardPosition.localPosition = new Vector3(0, 0, -0.1f);
AnimatedClosedBoltComponent boltFollower = gun.AddComponent<AnimatedClosedBoltComponent>();
boltFollower.followedBolt = bolt;
boltFollower.childAnimated.Add(handle);

AnimatedTransformChild indicator = Make("Indicator", gun.transform).AddComponent<AnimatedTransformChild>();
indicator.animationType = AnimationType.scale;
indicator.animationAxis = AnimationAxis.y;
indicator.minValue = 1;
indicator.maxValue = 2;
AnimationDriver driver = gun.AddComponent<AnimationDriver>();
driver.childAnimated.Add(indicator);

Transform dustCover = Make("Dust Cover", gun.transform).transform;
AnimatedTransformChild latch = Make("Cover Latch", gun.transform).AddComponent<AnimatedTransformChild>();
latch.animationType = AnimationType.translate;
latch.animationAxis = AnimationAxis.y;
latch.maxValue = 0.02f;
GameObject springObject = Make("Cover Spring", gun.transform);
AnimatedTransformChild spring = springObject.AddComponent<AnimatedTransformChild>();
spring.animationType = AnimationType.translate;
spring.useTransformsToAnimate = true;
spring.minPosition = Make("Spring Closed", gun.transform).transform;
spring.maxPosition = Make("Spring Open", gun.transform).transform;
spring.maxPosition.localPosition = new Vector3(0.05f, 0, 0);
AnimationEventContainer opened = springObject.AddComponent<AnimationEventContainer>();
opened.minValue = 0.5f;
opened.maxValue = 1;
// The event passes the spring's t, 1 here, as the acceleration; the driver sits on the gun ahead
// of the tracker, so in frame 4 it has already run when this fires, and it first moves in frame 5.
opened.OnEnterRange.AddListener(driver.SetAcceleration);
AnimatedTransformTracker tracker = gun.AddComponent<AnimatedTransformTracker>();
tracker.trackedTransform = dustCover;
tracker.trackedAxis = AnimationAxis.z;
// The tracker maps the dust cover's z angle onto t up to 90, so the 90 degree turn in frame 4
// gives t 1, lifts the latch 0.02 on y and sends the spring to Spring Open.
tracker.maxValue = 90;
tracker.childAnimated.Add(latch);
tracker.childAnimated.Add(spring);
spring.events.Add(opened);

GameObject portCover = Make("Port Cover", gun.transform);
ToggleTransformTracker portToggle = gun.AddComponent<ToggleTransformTracker>();
portToggle.trackedTransform = dustCover;
portToggle.trackedAxis = AnimationAxis.z;
// The toggle test shows the port cover active only below 45, so the same turn switches it off.
portToggle.toggleValue = 45;
portToggle.toggledGameObjects.Add(portCover);

FVRFoldingStockXAxis stock = Make("Stock", gun.transform).AddComponent<FVRFoldingStockXAxis>();
GameObject cheekRest = Make("Cheek Rest", gun.transform);
ToggleStockXTracker stockToggle = gun.AddComponent<ToggleStockXTracker>();
stockToggle.trackedStock = stock;
// Folding the stock to 180 in frame 3 crosses 90; enableWhenGreater, unset here, picks which side
// shows the cheek rest.
stockToggle.toggleValue = 90;
stockToggle.toggledGameObjects.Add(cheekRest);

gun.AddComponent<DynamicMethodCaller>();

// H3VR: each frame the player does something, then Update goes to every object.
string[] actions = { "waits", "grabs the gun", "pulls the bolt back", "lets the bolt go and folds the stock", "opens the dust cover", "fires the last round", "waits" };
for (int frame = 0; frame < actions.Length; frame++)
{
    if (frame == 1) grabbable.IsHeld = true;
    if (frame == 2) bolt.boltTravel = 1;
    if (frame == 3) { bolt.boltTravel = 0; stock.rotAngle = 180; }
    if (frame == 4) dustCover.localRotation = Quaternion.Euler(0, 0, 90);
    if (frame == 5) magazine.m_numRounds = 0;
    // The engine's Time never advances by itself, so each frame sets the step the driver
    // accelerates by.
    Time.deltaTime = 0.1f;
    Console.WriteLine("Frame " + frame + ": the player " + actions[frame]);
    // Creation order puts the gun's components before the objects they move; at acceleration 1 the
    // driver, by the numbers its test checks, reaches t 0.1 in frame 5 and 0.3 in frame 6, giving
    // the indicator a y scale of 1.1, then 1.3.
    foreach (GameObject obj in objects)
    {
        obj.SendMessage("Update");
    }
    Console.WriteLine("  grip safety " + grip.transform.localRotation.eulerAngles + ", charging handle " + handle.transform.position
        + ", dust cover t " + tracker.t + ", latch " + latch.transform.localPosition + ", spring " + spring.transform.position
        + ", driver t " + driver.t + ", indicator scale " + indicator.transform.localScale + ", port cover active " + portCover.activeSelf
        + ", cheek rest active " + cheekRest.activeSelf + ", magazine in " + (fireArm.Magazine != null) + ", magazine velocity " + magazine.RootRigidbody.velocity);
}

// The editor's scene view.
foreach (GameObject obj in objects)
{
    // Gizmos are drawn once, after the last frame, so they show the final state.
    obj.SendMessage("OnDrawGizmos");
}

/*
 * Checks each vz_38 component on its own. Each test builds the component on bare GameObjects and
 * sets the state its host would set: the held flag, bolt travel, a tracked transform, the stock
 * angle or the magazine's rounds. It then sends Update or calls the component's public method, and
 * checks transforms, t values, active flags or the magazine. Time.deltaTime is static and shared
 * between tests, so the test that depends on it sets it first.
 */
using FistVR;
using UnityEngine;
using Xunit;

public class ComponentTests
{
    /// <summary>
    /// Each component gets its own unparented GameObject, so its transform starts at the origin
    /// with identity rotation and unit scale.
    /// </summary>
    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Compares by distance under 1e-3 because rotations pass through quaternions and back;
    /// expected angles must be given in [0, 360), the range eulerAngles returns.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", was " + actual);
    }

    [Fact]
    public void GrabAnimatesChildrenOnlyWhenTheGrabChanges()
    {
        AnimateOnGrab onGrab = Add<AnimateOnGrab>("Gun");
        onGrab.trackedObject = onGrab.gameObject.AddComponent<FVRInteractiveObject>();
        AnimatedTransformChild child = Add<AnimatedTransformChild>("Grip");
        child.minValue = 10;
        child.maxValue = 90;
        onGrab.animatedChildren.Add(child);

        // IsHeld is still false, the same as the component's starting grab state, so this Update
        // leaves the grip at zero.
        onGrab.gameObject.SendMessage("Update");
        Near(Vector3.zero, child.transform.localRotation.eulerAngles);
        onGrab.trackedObject.IsHeld = true;
        // The grab changes, so the child goes to maxValue, 90 degrees about x with its axis left
        // unset.
        onGrab.gameObject.SendMessage("Update");
        Near(new Vector3(90, 0, 0), child.transform.localRotation.eulerAngles);
        // Reset by hand: a further Update while still held must not reapply 90, since only a
        // change of grab animates.
        child.transform.localRotation = Quaternion.identity;
        onGrab.gameObject.SendMessage("Update");
        Near(Vector3.zero, child.transform.localRotation.eulerAngles);
        onGrab.trackedObject.IsHeld = false;
        // Release sends it to minValue 10.
        onGrab.gameObject.SendMessage("Update");
        Near(new Vector3(10, 0, 0), child.transform.localRotation.eulerAngles);
    }

    [Fact]
    public void ClosedBoltChildrenFollowTheBoltWhenItMoves()
    {
        AnimatedClosedBoltComponent follower = Add<AnimatedClosedBoltComponent>("Gun");
        follower.followedBolt = Add<ClosedBolt>("Bolt");
        AnimatedClosedBoltChild handle = Add<AnimatedClosedBoltChild>("Handle");
        handle.animationType = AnimationType.translate;
        handle.forwardPosition = new GameObject("Forward").transform;
        handle.backwardPosition = new GameObject("Rear").transform;
        handle.backwardPosition.position = new Vector3(0, 0, -1);
        handle.transform.position = new Vector3(0, 1, 0);
        AnimatedClosedBoltChild hammer = Add<AnimatedClosedBoltChild>("Hammer");
        hammer.rotationAxis = AnimationAxis.y;
        hammer.maxRotation = 60;
        follower.childAnimated.Add(handle);
        follower.childAnimated.Add(hammer);

        // Bolt travel is still 0, so nothing has changed and the handle stays at its own (0, 1, 0)
        // instead of jumping to Forward at the origin.
        follower.gameObject.SendMessage("Update");
        Near(new Vector3(0, 1, 0), handle.transform.position);
        follower.followedBolt.boltTravel = 0.5f;
        // At half travel the handle lies halfway from Forward at the origin to Rear at (0, 0, -1),
        // at (0, 0, -0.5), and the hammer at half of maxRotation 60, that is 30 on y.
        follower.gameObject.SendMessage("Update");
        Near(new Vector3(0, 0, -0.5f), handle.transform.position);
        Near(new Vector3(0, 30, 0), hammer.transform.localRotation.eulerAngles);
        // AnimateManually places both children without an Update; 0 is the forward end: the origin
        // and no rotation.
        follower.AnimateManually(0);
        Near(Vector3.zero, handle.transform.position);
        Near(Vector3.zero, hammer.transform.localRotation.eulerAngles);
    }

    /// <summary>
    /// Writes value where each AnimationType reads the y axis: degrees of rotation, local position,
    /// or local scale with x and z kept at 1.
    /// </summary>
    static void SetOnAxisY(Transform transform, AnimationType type, float value)
    {
        if (type == AnimationType.rotate)
        {
            transform.localRotation = Quaternion.Euler(0, value, 0);
        }
        else if (type == AnimationType.translate)
        {
            transform.localPosition = new Vector3(0, value, 0);
        }
        else
        {
            transform.localScale = new Vector3(1, value, 1);
        }
    }

    /// <summary>
    /// Tracks y over [20, 60], so a value of 30 maps to (30 - 20) / 40 = 0.25.
    /// </summary>
    static AnimatedTransformTracker Tracker(AnimationType type, AnimatedTransformChild child)
    {
        AnimatedTransformTracker tracker = Add<AnimatedTransformTracker>("Tracker");
        tracker.trackedTransform = new GameObject("Tracked").transform;
        tracker.trackedType = type;
        tracker.trackedAxis = AnimationAxis.y;
        tracker.minValue = 20;
        tracker.maxValue = 60;
        tracker.childAnimated.Add(child);
        return tracker;
    }

    [Theory]
    [InlineData(AnimationType.rotate)]
    [InlineData(AnimationType.translate)]
    [InlineData(AnimationType.scale)]
    public void TrackerMapsTheTrackedAxisToTAndDrivesChildren(AnimationType type)
    {
        AnimatedTransformChild child = Add<AnimatedTransformChild>("Child");
        AnimatedTransformTracker tracker = Tracker(type, child);
        SetOnAxisY(tracker.trackedTransform, type, 30);

        tracker.gameObject.SendMessage("Update");

        Assert.Equal(0.25f, tracker.t, 3);
        Assert.Equal(0.25f, child.t, 3);
    }

    [Theory]
    [InlineData(AnimationType.rotate)]
    [InlineData(AnimationType.translate)]
    [InlineData(AnimationType.scale)]
    [InlineData(AnimationType.none)]
    public void TrackerAnimatesTheTrackedTransformDirectly(AnimationType type)
    {
        AnimatedTransformChild child = Add<AnimatedTransformChild>("Child");
        AnimatedTransformTracker tracker = Tracker(type, child);

        // Both the tracker's read-back and the child's t must equal the 0.75 given, for each type,
        // none included.
        tracker.AnimateDirectly(0.75f);

        Assert.Equal(0.75f, tracker.GetTrackedValue(), 3);
        Assert.Equal(0.75f, child.t, 3);
    }

    [Theory]
    [InlineData(AnimationType.rotate)]
    [InlineData(AnimationType.translate)]
    [InlineData(AnimationType.scale)]
    public void ChildAnimatesByValuesOnItsAxis(AnimationType type)
    {
        AnimatedTransformChild child = Add<AnimatedTransformChild>("Child");
        child.animationType = type;
        child.animationAxis = AnimationAxis.z;
        child.minValue = 10;
        child.maxValue = 50;

        // min 10 and max 50 at 0.25 give 10 + 0.25 * 40 = 20 on z, as degrees, local position or
        // scale by type, while the other two properties keep their defaults.
        child.Animate(0.25f);

        Near(type == AnimationType.rotate ? new Vector3(0, 0, 20) : Vector3.zero, child.transform.localRotation.eulerAngles);
        Near(type == AnimationType.translate ? new Vector3(0, 0, 20) : Vector3.zero, child.transform.localPosition);
        Near(type == AnimationType.scale ? new Vector3(1, 1, 20) : new Vector3(1, 1, 1), child.transform.localScale);
    }

    [Theory]
    [InlineData(AnimationType.rotate)]
    [InlineData(AnimationType.translate)]
    [InlineData(AnimationType.scale)]
    public void ChildAnimatesByTransforms(AnimationType type)
    {
        AnimatedTransformChild child = Add<AnimatedTransformChild>("Child");
        // The parent sits at (1, 0, 0) turned 90 degrees about y, while Min and Max are
        // unparented, so their local values are world values.
        child.transform.parent = new GameObject("Parent").transform;
        child.transform.parent.localPosition = new Vector3(1, 0, 0);
        child.transform.parent.localRotation = Quaternion.Euler(0, 90, 0);
        child.animationType = type;
        child.useTransformsToAnimate = true;
        child.minPosition = new GameObject("Min").transform;
        child.maxPosition = new GameObject("Max").transform;
        child.maxPosition.localPosition = new Vector3(0, 4, 0);
        child.maxPosition.localRotation = Quaternion.Euler(0, 0, 60);
        child.maxPosition.localScale = new Vector3(3, 3, 3);

        // At 0.5 the animated part lands halfway in world terms despite the parent: position (0,
        // 2, 0), rotation (0, 0, 30), local scale 2 between 1 and 3; parts not animated keep the
        // parent's pose, (1, 0, 0) and (0, 90, 0).
        child.Animate(0.5f);

        Near(type == AnimationType.rotate ? new Vector3(0, 0, 30) : new Vector3(0, 90, 0), child.transform.rotation.eulerAngles);
        Near(type == AnimationType.translate ? new Vector3(0, 2, 0) : new Vector3(1, 0, 0), child.transform.position);
        Near(type == AnimationType.scale ? new Vector3(2, 2, 2) : new Vector3(1, 1, 1), child.transform.localScale);
    }

    [Fact]
    public void DriverAcceleratesAndDrivesChildren()
    {
        AnimationDriver driver = Add<AnimationDriver>("Driver");
        AnimatedTransformChild child = Add<AnimatedTransformChild>("Child");
        driver.childAnimated.Add(child);
        driver.SetAcceleration(1);
        Time.deltaTime = 0.1f;

        // With acceleration 1 and a 0.1 step, velocity becomes 0.1 then 0.2, and t reaches 0.3,
        // the sum of the two velocities; the child receives the same t.
        driver.gameObject.SendMessage("Update");
        driver.gameObject.SendMessage("Update");

        Assert.Equal(0.2f, driver.animationVel, 3);
        Assert.Equal(0.3f, driver.t, 3);
        Assert.Equal(0.3f, child.t, 3);
    }

    [Theory]
    [InlineData(-0.5f, 0)]
    [InlineData(2, 1)]
    public void DriverIsHeldAtEitherEnd(float velocity, float end)
    {
        AnimationDriver driver = Add<AnimationDriver>("Driver");
        // From t 0.5, velocity -0.5 reaches 0 and velocity 2 passes 1; either way t is held at
        // that end and the velocity set to 0.
        driver.t = 0.5f;
        driver.SetVelocity(velocity);

        driver.gameObject.SendMessage("Update");

        Assert.Equal(end, driver.t);
        Assert.Equal(0, driver.animationVel);
    }

    /// <summary>
    /// The magazine gets its own object and a Rigidbody moving at (0, -1, 0), so a stopped magazine
    /// shows as zero velocity.
    /// </summary>
    static FVRFireArm Gun(int rounds)
    {
        FVRFireArm gun = Add<FVRFireArm>("Gun");
        gun.gameObject.AddComponent<ClosedBoltImmediateEjectOnEmpty>().trackedGun = gun;
        gun.Magazine = Add<FVRFireArmMagazine>("Magazine");
        gun.Magazine.m_numRounds = rounds;
        gun.Magazine.RootRigidbody = gun.Magazine.gameObject.AddComponent<Rigidbody>();
        gun.Magazine.RootRigidbody.velocity = new Vector3(0, -1, 0);
        return gun;
    }

    [Fact]
    public void EmptyMagazineIsEjectedAndStopped()
    {
        FVRFireArm gun = Gun(0);
        // Kept before Update, which leaves gun.Magazine null.
        FVRFireArmMagazine magazine = gun.Magazine;

        gun.gameObject.SendMessage("Update");

        Assert.Null(gun.Magazine);
        Near(Vector3.zero, magazine.RootRigidbody.velocity);
    }

    [Fact]
    public void MagazineWithRoundsOrNoMagazineStaysAsItIs()
    {
        FVRFireArm loaded = Gun(1);
        FVRFireArm empty = Gun(0);
        // No magazine at all: Update must leave it null without failing.
        empty.Magazine = null;

        loaded.gameObject.SendMessage("Update");
        empty.gameObject.SendMessage("Update");

        Assert.NotNull(loaded.Magazine);
        Near(new Vector3(0, -1, 0), loaded.Magazine.RootRigidbody.velocity);
        Assert.Null(empty.Magazine);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void StockTogglesObjectsAcrossTheToggleValue(bool enableWhenGreater)
    {
        ToggleStockXTracker toggle = Add<ToggleStockXTracker>("Gun");
        toggle.trackedStock = Add<FVRFoldingStockXAxis>("Stock");
        toggle.toggleValue = 90;
        toggle.enableWhenGreater = enableWhenGreater;
        GameObject cheekRest = new GameObject("Cheek Rest");
        toggle.toggledGameObjects.Add(cheekRest);

        // 100, 10, 100 crosses 90 both ways, so every Update must set the flag again; active
        // equals (angle > 90) == enableWhenGreater, so with it false the cheek rest is off at 100.
        foreach (float angle in new float[] { 100, 10, 100 })
        {
            toggle.trackedStock.rotAngle = angle;
            toggle.gameObject.SendMessage("Update");
            Assert.Equal(angle > 90 == enableWhenGreater, cheekRest.activeSelf);
        }
    }

    [Theory]
    [InlineData(AnimationType.rotate)]
    [InlineData(AnimationType.translate)]
    [InlineData(AnimationType.scale)]
    public void TransformTogglesObjectsAcrossTheToggleValue(AnimationType type)
    {
        ToggleTransformTracker toggle = Add<ToggleTransformTracker>("Gun");
        toggle.trackedTransform = new GameObject("Cover").transform;
        toggle.trackedType = type;
        toggle.trackedAxis = AnimationAxis.y;
        toggle.toggleValue = 45;
        GameObject portCover = new GameObject("Port Cover");
        toggle.toggledGameObjects.Add(portCover);

        // 50 then 40 around toggleValue 45: for each type the port cover is active only below 45.
        foreach (float value in new float[] { 50, 40 })
        {
            SetOnAxisY(toggle.trackedTransform, type, value);
            toggle.gameObject.SendMessage("Update");
            Assert.Equal(value < 45, portCover.activeSelf);
        }
    }
}

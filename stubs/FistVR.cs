// Stand-in for H3VR's own classes (FistVR) that vz_38 calls. In the game the player's
// hands set their state; here it is a plain public field that the host's part sets.
using UnityEngine;

namespace FistVR
{
    public class FVRInteractiveObject : MonoBehaviour
    {
        public bool IsHeld;
    }

    public class ClosedBolt : MonoBehaviour
    {
        // The bolt's travel: 0 forward, 1 at the rear.
        public float boltTravel;

        public float GetBoltLerpBetweenRearAndFore()
        {
            return boltTravel;
        }
    }

    public class FVRFireArm : MonoBehaviour
    {
        public FVRFireArmMagazine Magazine;

        // Takes the magazine out of the gun.
        public void EjectMag(bool thrown)
        {
            Magazine = null;
        }
    }

    public class FVRFireArmMagazine : MonoBehaviour
    {
        public int m_numRounds;
        public Rigidbody RootRigidbody;
    }

    public class FVRFoldingStockXAxis : MonoBehaviour
    {
        public float rotAngle;
    }
}

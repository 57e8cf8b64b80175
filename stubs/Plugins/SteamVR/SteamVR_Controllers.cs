// Stand-in for SteamVR's controller components (SteamVR plug-in): SteamVR_ControllerManager (the rig's
// left and right controller objects) and SteamVR_TrackedObject, as plain state.
using UnityEngine;

public class SteamVR_ControllerManager : MonoBehaviour
{
    public GameObject left;
    public GameObject right;
    public GameObject[] objects;
}

public class SteamVR_TrackedObject : MonoBehaviour
{
    public enum EIndex
    {
        None = -1,
        Hmd = 0,
        Device1, Device2, Device3, Device4, Device5, Device6, Device7, Device8,
        Device9, Device10, Device11, Device12, Device13, Device14, Device15
    }

    public EIndex index = EIndex.None;
    public bool isValid;

    public void SetDeviceIndex(int deviceIndex) { index = (EIndex)deviceIndex; }
}

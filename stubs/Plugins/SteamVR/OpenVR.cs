// Stand-in for SteamVR's OpenVR interop (namespace Valve.VR, SteamVR plug-in): OpenVR.System and
// OpenVR.Compositor are plain objects that record the calls made to them; there is no headset.
namespace Valve.VR
{
    public enum ETrackingUniverseOrigin
    {
        TrackingUniverseSeated = 0,
        TrackingUniverseStanding = 1
    }

    public class CVRSystem
    {
        public int resetSeatedZeroPoseCount;

        public void ResetSeatedZeroPose() { resetSeatedZeroPoseCount++; }
    }

    public class CVRCompositor
    {
        public ETrackingUniverseOrigin trackingSpace = ETrackingUniverseOrigin.TrackingUniverseStanding;

        public void SetTrackingSpace(ETrackingUniverseOrigin eOrigin) { trackingSpace = eOrigin; }
    }

    public class OpenVR
    {
        public static CVRSystem System { get; } = new CVRSystem();
        public static CVRCompositor Compositor { get; } = new CVRCompositor();
    }
}

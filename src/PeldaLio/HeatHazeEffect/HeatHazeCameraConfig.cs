using System.Linq;
using UnityEngine;

namespace PeldaLio.HeatHazeEffect
{
    /// <summary>
    /// Heat Hazes Camera Configuration script.
    /// </summary>
    public class HeatHazeCameraConfig : MonoBehaviour
    {
        #region Public Variables

        /// <summary>
        /// The current version of the Heat Haze effect 
        /// </summary>
        public string Version = "1.0";

        /// <summary>
        /// The heat haze layer mask
        /// </summary>
        public LayerMask HeatHazeLayer;

        #endregion

        #region Private Variables

        /// <summary>
        /// The name of the heat haze camera gameobject
        /// </summary>
        const string cameraName = "HeatHaze_Camera";

        #endregion

        #region Functions

        /// <summary>
        /// Sets up the heat haze camera and its assets
        /// </summary>
        public void ConfigureCameraWithLayer()
        {
            Debug.Log("Configuring the Heat Haze Camera System");

            //detect the camera for this script
            Debug.Log("Deteecting Camera for this script");

            // Must sit on a camera object, because the haze camera copies its settings.
            Camera mainCamera = GetComponent<Camera>();

            if (mainCamera == null)
            {
                Debug.LogError("Camera has not been found on this object, please place this script on a camera object.");

                return;
            }

            // Only a child with this exact name counts as already configured, which stops a second
            // haze camera being added.
            if (GetComponentsInChildren<Camera>().Where(c => c.name == cameraName).ToList().Count != 0)
            {
                Debug.LogError(string.Format("A {0} has already been configured fror this camera system.", cameraName));
                return;
            }


            Debug.Log("Generating Heat Haze Camera");
            // Create a new gameobject and camera
            Camera HeatHazeCameraObj = new GameObject(cameraName, typeof(Camera)).GetComponent<Camera>();
            // Parented at zero local offset so it shares the main camera's viewpoint and follows
            // it.
            HeatHazeCameraObj.transform.SetParent(mainCamera.transform);
            HeatHazeCameraObj.transform.localPosition = Vector3.zero;

            //Match all the settings of the parent camera
            Debug.Log("Camera created, now configuring...");

            HeatHazeCameraObj.clearFlags = mainCamera.clearFlags;
            HeatHazeCameraObj.backgroundColor = mainCamera.backgroundColor;

            //Setup the camera layer masks
            HeatHazeCameraObj.cullingMask = mainCamera.cullingMask;
            //Exclude the heat haze layer from the camera
            HeatHazeCameraObj.cullingMask &= ~HeatHazeLayer.value;


            //pass off camera configuration
            HeatHazeCameraObj.orthographic = mainCamera.orthographic;
            HeatHazeCameraObj.orthographicSize = mainCamera.orthographicSize;
            HeatHazeCameraObj.fieldOfView = mainCamera.fieldOfView;

            HeatHazeCameraObj.farClipPlane = mainCamera.farClipPlane;
            HeatHazeCameraObj.nearClipPlane = mainCamera.nearClipPlane;
            HeatHazeCameraObj.rect = mainCamera.rect;
            // Copies pixelRect after rect; both describe the same viewport, so the later
            // assignment is the one that holds.
            HeatHazeCameraObj.pixelRect = mainCamera.pixelRect;


            // Renders before the main camera so its texture is ready when the hazy objects draw.
            HeatHazeCameraObj.depth = mainCamera.depth - 1;
            HeatHazeCameraObj.renderingPath = mainCamera.renderingPath;
            HeatHazeCameraObj.useOcclusionCulling = mainCamera.useOcclusionCulling;
            HeatHazeCameraObj.hdr = mainCamera.hdr;

            //add in the render script
            HeatHazeCameraObj.gameObject.AddComponent<HeatHazeCamera>();


            Debug.Log("Camera Configured.");
        }

        #endregion
    } //end HeatHazeCameraConfig

} //end namespace

using UnityEngine;

namespace PeldaLio.HeatHazeEffect
{
    /// <summary>
    /// Heat Hazes camera script
    /// </summary>
    public class HeatHazeCamera : MonoBehaviour
    {
        #region Public Variables

        /// <summary>
        /// The camera of this object
        /// </summary>
        public Camera camera { get; set; }

        /// <summary>
        /// The current instance of the heat haze camera
        /// </summary>
        public static HeatHazeCamera thisHeatHazePostProcess { get; set; }

        #endregion

        #region Private Variables

        /// <summary>
        /// A refernce to the parent camera of this gameobj
        /// </summary>
        Camera parentCamera;

        #endregion

        #region Private Functions

        // Use this for initialization
        void Start()
        {
            // The last camera to start becomes the shared instance that HeatHazeObject reads from.
            thisHeatHazePostProcess = this;

            // Requires a parent with a Camera, as set up by HeatHazeCameraConfig; otherwise this
            // throws.
            parentCamera = transform.parent.GetComponent<Camera>();

            //This camera
            camera = GetComponent<Camera>();

            //Match all the settings of the parent camera
            camera.orthographic = parentCamera.orthographic;
            camera.fieldOfView = parentCamera.fieldOfView;
            camera.farClipPlane = parentCamera.farClipPlane;
            camera.nearClipPlane = parentCamera.nearClipPlane;
            // One lower depth renders this camera before the parent.
            camera.depth = parentCamera.depth - 1;
            camera.renderingPath = parentCamera.renderingPath;
            //camera settings loaded 

            camera.targetTexture = new RenderTexture(Screen.width, Screen.height, 24); //Create a render texture for this camera 
        }

        #endregion
    } //end HeatHazeCamera
} //end namespace

using UnityEngine;

namespace PeldaLio.HeatHazeEffect
{
    /// <summary>
    /// This script is attached to an object to share and modifiy its settings with the heat haze shader.
    /// 
    /// </summary>
    [ExecuteInEditMode]
    public class HeatHazeObject : MonoBehaviour
    {
        #region Public Variables

        /// <summary>
        /// Weight of the heat haze effect
        /// </summary>
        public float Weight = 0.005f;

        /// <summary>
        /// Speed and direction of the heat haze effect
        /// </summary>
        public Vector2 Velocity = new Vector2(0, -1f);

        /// <summary>
        /// X is width and Y is height, sent to the shader as separate floats.
        /// </summary>
        public Vector2 HeightAndWidth = new Vector2(1, 1);

        #endregion

        #region Private Variables

        /// <summary>
        /// If this sprite is a sprite with its own mesh
        /// </summary>
        bool isSprite;

        /// <summary>
        /// Material to apply to this renderer.
        /// </summary>
        Material mat;

        #endregion

        #region Functions

        // Use this for initialization
        void Start()
        {
            // Uses the shared material, so changes reach every renderer using it and persist in
            // edit mode.
            mat = GetComponent<Renderer>().sharedMaterial;
            isSprite = GetComponent<SpriteRenderer>() != null;
        }

        // Update is called once per frame
        void Update()
        {
            // Pushed every frame, including in the editor, so inspector edits show at once.
            mat.SetFloat("_Weight", Weight);
            mat.SetVector("_Velocity", Velocity);
            mat.SetFloat("_Height", HeightAndWidth.y);
            mat.SetFloat("_Width", HeightAndWidth.x);
            mat.SetInt("_isDeferred", 1);

            if (!isSprite)
            {
                // Skipped until a HeatHazeCamera has started, so the material keeps its old
                // texture until then.
                if (HeatHazeCamera.thisHeatHazePostProcess != null)
                {
                    mat.SetTexture("_MainTex", HeatHazeCamera.thisHeatHazePostProcess.camera.targetTexture);
                }
            }
        }

        #endregion

    } //end heat haze object

} //end namespace of Heat Haze Effect

using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it only tags the object.
/// </summary>
public class Scen2_NitroAcidMSDSScript_PC : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

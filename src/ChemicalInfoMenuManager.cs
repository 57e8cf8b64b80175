/*
 * Shows chemical information images on the ChemicalInfoMenu Image under the [GUIManager] object,
 * which is looked up on enable and then cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChemicalInfoMenuManager : MonoBehaviour
{
    protected Image Chemical_Image;
    private void OnEnable()
    {
        Init();
    }

    protected void Init()
    {
        // The lookup runs only while the field is unset, so re-enabling reuses the cached Image.
        if (Chemical_Image == null)
            Chemical_Image = GameObject.Find("[GUIManager]").transform.Find("ChemicalInfoMenu").GetComponent<Image>();

    }
        public void SetActive(bool IsActive)
    {
        gameObject.SetActive(IsActive);
    }


    public void SetImage(int groupnum, int bottlenum)
    {
        Debug.Log(groupnum.ToString()+"/"+bottlenum.ToString());
        // For example, group 2 and bottle 3 load ChemicalMaterialInfo2_3.
        Chemical_Image.sprite = Resources.Load<Sprite>("Scenario5/ChemicalMaterialInfo/ChemicalMaterialInfo"+groupnum.ToString()+"_"+bottlenum.ToString());
    }
}

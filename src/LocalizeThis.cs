using UnityEngine;

public class LocalizeThis : MonoBehaviour
{
    public string myID = string.Empty;
	
    private void Start()
    {
        if (myID != string.Empty)
        {   
            tk2dTextMesh uiText = this.gameObject.GetComponent<tk2dTextMesh>();
            string localized = string.Empty;
            
            #if UNITY_ANDROID
            localized = EtceteraAndroid.getLocalizedString(myID, "***");
            #endif

            if (uiText != null && localized != string.Empty)
            {
                uiText.text = localized;
                uiText.Commit();
            }
        }
        else
        {
            Debug.Log("WARNING: myID of " + this.name + " is empty!");
        }
    }
}

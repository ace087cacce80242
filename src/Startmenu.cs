using UnityEngine;

/// <summary>
/// Start menu component with no behaviour yet; both methods are empty.
/// </summary>
public class Startmenu : MonoBehaviour
{

	private bool zeigresultate = false;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnGUI()
    {
       

    }
}

/*
 * Shows one of four season cameras at a time. ShowSeason takes 1 (spring) to 4 (winter), the
 * numbers PrototypeHandling.Init sends. It gives the matching camera the whole viewport and
 * activates it, while the other three get an empty viewport rect and are deactivated.
 * SwitchToSeason only waits a tenth of a second.
 */
using UnityEngine;
using System.Collections;

public class SeasonCamera : MonoBehaviour {
    public Camera springcamera;
    public Camera earlycamera;
    public Camera latecamera;
    public Camera wintercamera;
    public Camera maincamera;
    public Camera[] seasoncams;

	// Use this for initialization
	void Start () {
 
	}

    public IEnumerator SwitchToSeason(int season)
    {
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// A season number without a case skips the switch and leaves every camera as it was.
    /// </summary>
    public void ShowSeason(int season)
    {
        switch (season)
        {
            case 1: // Frühling
                // Rect(0,0,1,1) spans the full screen in normalized viewport coordinates, and a
                // zero-size rect covers no pixels.
                springcamera.rect =new Rect(0,0,1,1);

                earlycamera.rect = new Rect(0, 0, 0, 0);
                latecamera.rect = new Rect(0, 0, 0, 0);
                wintercamera.rect = new Rect(0, 0, 0, 0);

                springcamera.gameObject.SetActive(true);
                earlycamera.gameObject.SetActive(false);
                latecamera.gameObject.SetActive(false);
                wintercamera.gameObject.SetActive(false);
                break;
            case 2: // Früher Sommer
                earlycamera.rect =new Rect(0,0,1,1);

                springcamera.rect = new Rect(0, 0, 0, 0);
                latecamera.rect = new Rect(0, 0, 0, 0);
                wintercamera.rect = new Rect(0, 0, 0, 0);

                springcamera.gameObject.SetActive(false);
                earlycamera.gameObject.SetActive(true);
                latecamera.gameObject.SetActive(false);
                wintercamera.gameObject.SetActive(false);
                break;
            case 3: // Später Sommer
                latecamera.rect =new Rect(0,0,1,1);

                springcamera.rect = new Rect(0, 0, 0, 0);
                earlycamera.rect = new Rect(0, 0, 0, 0);
                wintercamera.rect = new Rect(0, 0, 0, 0);

                springcamera.gameObject.SetActive(false);
                earlycamera.gameObject.SetActive(false);
                latecamera.gameObject.SetActive(true);
                wintercamera.gameObject.SetActive(false);
                break;
            case 4: // Winter
                wintercamera.rect =new Rect(0,0,1,1);

                springcamera.rect = new Rect(0, 0, 0, 0);
                earlycamera.rect = new Rect(0, 0, 0, 0);
                latecamera.rect = new Rect(0, 0, 0, 0);

                springcamera.gameObject.SetActive(false);
                earlycamera.gameObject.SetActive(false);
                latecamera.gameObject.SetActive(false);
                wintercamera.gameObject.SetActive(true);
                break;
        }

        
        


        
    }
	
}

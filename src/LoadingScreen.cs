/*
 * Shows a splash texture that fades out, starts the challenge check once and then removes itself.
 * Start fits the texture to the screen; Update advances the timer, sets the alpha and lets a click
 * skip to five seconds; OnGUI draws the texture with that alpha.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
    public Texture2D IxnezoScreen;
    public MenuSwitcher menuswitcher;
    private bool switched = false;

    private float timer = 0.0f;
    public float alpha0 = 0.0f;

    public float screenratio = 0.0f;
    public float texratio = 0.0f;
    public Rect aspectrect;
    public Rect aspectrect2;

    void Start () {
        // A stored flag of 1 skips the splash once and resets the flag; Destroy takes effect after
        // this frame, so the rest of Start still runs.
        if (PlayerPrefs.GetInt("disablesplash") == 1) {
            PlayerPrefs.SetInt("disablesplash", 0);
            Destroy (gameObject);
        }
        screenratio = (1f/Screen.height)*Screen.width;
        texratio = (1f/IxnezoScreen.height)*IxnezoScreen.width;
        // When the screen is wider than the texture, the width fills the screen and the image is
        // bottom-aligned. For a 1000x500 screen and an 800x600 texture, the height is 750 and y is
        // -250. Otherwise the height fills the screen and the image is centred horizontally.
        if (texratio < screenratio) {
            aspectrect = new Rect(0, (Screen.height/1f)-(((1f*IxnezoScreen.height)/IxnezoScreen.width)*Screen.width)/1f, ((Screen.width/1f)), ((1f*IxnezoScreen.height)/IxnezoScreen.width)*Screen.width);
            aspectrect2 = new Rect(0, 0, ((Screen.width/1f)), ((1f*IxnezoScreen.height)/IxnezoScreen.width)*Screen.width);
        } else {
            aspectrect = new Rect((Screen.width/2f)-(((1f*IxnezoScreen.width)/IxnezoScreen.height)*Screen.height)/2f, 0, ((1f*IxnezoScreen.width)/IxnezoScreen.height)*Screen.height, ((Screen.height/1f)));
            aspectrect2 = new Rect((Screen.width/2f)-(((1f*IxnezoScreen.width)/IxnezoScreen.height)*Screen.height)/2f, 0, ((1f*IxnezoScreen.width)/IxnezoScreen.height)*Screen.height, ((Screen.height/1f)));
        }
    }

    void Update () {
        timer += Time.deltaTime;
        // The alpha is 1 or more until 3 seconds, reaches 0 at 4 seconds and is negative until it
        // is forced to 0 at 5.
        alpha0 = 4f-timer;
        if (timer >= 5) {
            alpha0 = 0f;
            // The switched flag keeps the challenge check to one call even if Update runs again
            // before the destroy takes effect.
            if (this.switched == false) {
                this.switched = true;
                this.menuswitcher.cManager.CheckForChallenge();                
            }
        }
        if (timer >= 5) {
            Destroy (gameObject);
        }
        if (Input.GetKeyDown(KeyCode.Mouse0)) { 
            if (this.timer < 5) {
                this.timer = 5;
            }
        }
    }

    void OnGUI () {
        GUI.color = new Color(1,1,1, alpha0);
        GUI.DrawTexture(this.aspectrect, IxnezoScreen);
    }
}

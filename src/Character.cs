/*
 * Drives a character's face sprite from its vertical velocity, a few timers and trigger contacts,
 * and tracks readyforwin from collisions. Touching a "bdn" object sets readyforwin directly, while
 * touching another character copies that character's flag, so readiness passes along a chain of
 * touching characters. A "dth" trigger shows the sad face and ends the game through the
 * PrototypeHandling component.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    public Character theother;
    public bool enable = true;
    private float angrytime = 0.5f;
    public float angrytimer = 0.0f;
    private float blinktime= 0.5f;
    private bool blinking = false;
    public float blinktimer = 0f;
    public SpriteRenderer thesprite;
    public SpriteRenderer theface;
    public Rigidbody2D therigid;
    public Sprite sprite_normal; 
    public Sprite sprite_worried;
    public Sprite sprite_falling;
    public Sprite sprite_angry; 
    public Sprite sprite_sad;
    public Sprite sprite_happy;
    public Sprite sprite_blink;
    public bool readyforwin;
    public PrototypeHandling protomaster;

    void Awake () {
        // When protomaster is not assigned, it is looked up on the PlayerInput object; if that is
        // absent it stays null, and the death trigger then skips GameOver.
        if (!protomaster)
        {
            GameObject playerinput = GameObject.Find("PlayerInput");
            if (playerinput != null) this.protomaster = playerinput.GetComponent<PrototypeHandling>();   
        }
    }

    void Update () {
        if (theface != null) {
            if (theface.sprite == sprite_normal) {
                // The worried face starts below -1 and ends only above -0.75, so a speed near one
                // threshold does not flip the face every frame.
                if (therigid.velocity.y < -1 && sprite_worried != null) {
                    theface.sprite = sprite_worried;
                }
            }
            if (theface.sprite == sprite_worried) {
                if (therigid.velocity.y > -.75f) {
                    SoundMachine.Instance.StartExternalSoundPlay(1);
                    if (sprite_normal != null)
                        theface.sprite = sprite_normal;
                }
            }
        }
        // The face goes back to normal after the angry timer only if it is still angry, so a sad
        // or falling face set meanwhile is kept.
        if (angrytimer > 0) {
            angrytimer -= Time.deltaTime;
            if (angrytimer <= 0f) {
                if (theface.sprite == sprite_angry)
                    if (sprite_normal != null)
                        theface.sprite = sprite_normal;
            }
        }
        // Blink cycle: the face closes when the timer reaches 0 and reopens at -0.2, then the
        // timer restarts at 4 to 12 seconds, for example 8 when Random.value is 0.5. The first
        // blink happens at once because the timer starts at 0.
        if (blinktimer > -1 && enable) {
            blinktimer -= Time.deltaTime;
            if (blinktimer <= 0f) {
                if (theface.sprite == sprite_normal) {
                    if (sprite_blink != null)
                        theface.sprite = sprite_blink;
                }
            }
            if (blinktimer <= -0.2f) {
                if (theface.sprite == sprite_blink) {
                    if (sprite_normal != null)
                        theface.sprite = sprite_normal;
                }
                blinktimer = 4+Random.value*8;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if(coll.gameObject.tag == "bdn" && enable) {
            readyforwin = true;
        }
        if (coll.gameObject.tag == "cha" && enable) {
            theother = coll.gameObject.GetComponent<Character> ();
            if (theother.readyforwin) {
                readyforwin = true;
            }
        }
    }
    /// <summary>
    /// Runs every physics step while touching, so this character becomes ready as soon as the
    /// character it touches does.
    /// </summary>
    void OnCollisionStay2D(Collision2D coll) {
        if(enable) {
            if (theother) {
                if (theother.readyforwin) {
                    readyforwin = true;
                }
            }
            if(coll.gameObject.tag == "bdn") {
                readyforwin = true;
            }
        }
    }
    /// <summary>
    /// Leaving either contact clears the flag, and OnCollisionStay2D sets it again while another
    /// qualifying contact remains.
    /// </summary>
    void OnCollisionExit2D(Collision2D coll) {
        if(coll.gameObject.tag == "bdn" && enable) {
            readyforwin = false;
        }
        if (coll.gameObject.tag == "cha" && enable) {
            theother = null;
            readyforwin = false;
        }
    }
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "dth" && enable) {
            if (this.sprite_sad != null)
                theface.sprite = sprite_sad;
            readyforwin = false;
            if (this.protomaster != null)
                this.protomaster.GameOver(false);
        }
        if (other.gameObject.tag == "off" && enable) {
            if (this.sprite_falling != null)
                this.theface.sprite = this.sprite_falling;
        }
    }
    void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.tag == "off" && enable) {
            if (this.sprite_normal != null)
                this.theface.sprite = this.sprite_normal;
        }
    }

    /// <summary>
    /// Restarts the 0.5-second angry timer on each call.
    /// </summary>
    public void MakeAngry() {
        angrytimer = angrytime;
        if (sprite_angry != null)
            theface.sprite = sprite_angry;
    }
}

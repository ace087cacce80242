using UnityEngine;

/// <summary>
/// A removable or falling block: plays an impact sound after a fast fall and freezes itself until
/// the first move.
/// </summary>
public class ShapeObject : MonoBehaviour {
    public Rigidbody2D myrigi;
    bool secondframe = false;
    int framecount = 0;
    public bool ishighfalling = false; // To prevent multiple calls

    public PrototypeHandling protohandler;
	// Use this for initialization
	void Start () {

        myrigi = transform.GetComponent<Rigidbody2D>();
        if (GameObject.Find("PlayerInput") != null)
        {
            protohandler = GameObject.Find("PlayerInput").GetComponent<PrototypeHandling>();
        }
        
	}

    void FixedUpdate()
    {
        // Hysteresis between -1.5 and -0.75 makes one landing play the sound once instead of on
        // every small bounce.
        if (myrigi.velocity.y < -1.5f) 
            ishighfalling = true;
        if (myrigi.velocity.y > -0.75f && ishighfalling)
        {
            SoundMachine.Instance.StartExternalSoundPlay(1);
            ishighfalling = false;
        }

        // Only to set it to inactive after ten frames. Because the scripting executes later than startups, which causes the shape to be instable for a short moment
        if (secondframe == false)
        {
            framecount += 1;
            // Waits just over ten physics steps before freezing so the shape can settle first; if
            // the player has already moved by then it stays dynamic.
            if (framecount > 10)
            {
                // Assumes a "PlayerInput" object with PrototypeHandling exists; otherwise
                // protohandler is null here and this throws.
                if (protohandler.firstmove)
                {
                    myrigi.isKinematic = true;
                }
                secondframe = true;
            }

        }
    }

    public void MakeMeActive()
    {
        myrigi.isKinematic = false;
    }
	
}

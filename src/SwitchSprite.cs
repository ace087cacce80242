/*
 * On start, shows one of four season sprites chosen by the season index stored in PlayerPrefs,
 * falling back to this object's own SpriteRenderer.
 */
using UnityEngine;


public class SwitchSprite : MonoBehaviour
{
	
	public SpriteRenderer myrenderer;
	
	public Sprite season1Sprite;
	public Sprite season2Sprite;
	public Sprite season3Sprite;
	public Sprite season4Sprite;
	
	void Start ()
	{
		if (myrenderer == null) {
			myrenderer = gameObject.GetComponent<SpriteRenderer> ();
		}
		
		// GetInt returns 0 for a missing key, so the first season's sprite is the default.
		int selectedseason = PlayerPrefs.GetInt ("SelectedSeason");

		switch (selectedseason) {
			case 0:
				// An unassigned sprite, or an index outside 0 to 3, leaves the renderer's current
				// sprite in place.
				if (season1Sprite) {
					myrenderer.sprite = season1Sprite;
				}
				break;
			case 1:
				if (season2Sprite) {
					myrenderer.sprite = season2Sprite;
				}
				break;
			case 2:
				if (season3Sprite) {
					myrenderer.sprite = season3Sprite;
				}
				break;
			case 3:
				if (season4Sprite) {
					myrenderer.sprite = season4Sprite;
				}
				break;
		}

	}

}

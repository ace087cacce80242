/*
 * Spins its object by rotatespeed degrees about its local Y axis on every physics step.
 */
using UnityEngine;

public class Rotater : MonoBehaviour {

	public float rotatespeed = 0.1f;
    Transform storedtrans;
	// Use this for initialization
	void Start () {
        storedtrans = this.transform;
	}

    void FixedUpdate()
    {
        storedtrans.Rotate(new Vector3(0, rotatespeed, 0));

    }
}

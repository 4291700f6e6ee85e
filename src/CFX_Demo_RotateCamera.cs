/*
 * Orbits this object around rotationCenter about world up at speed degrees per second, while the
 * static rotating flag, shared by every instance, is true.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour {

    public Transform rotationCenter;
    public float speed = 30.0f;
    public static bool rotating = true;

	// Update is called once per frame
	void Update () {
        if (rotating)
            transform.RotateAround (rotationCenter.position, Vector3.up, speed * Time.deltaTime);
	}
}

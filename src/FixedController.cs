/*
 * Writes debug log lines at Start and on every 2D collision it enters.
 */
using UnityEngine;

public class FixedController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("START");
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        Debug.Log("OK");
    }
}

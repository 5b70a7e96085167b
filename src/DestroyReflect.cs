/*
 * Destroys any object on the Reflect layer that enters this trigger; Refract objects pass through.
 */
using UnityEngine;

public class DestroyReflect : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Reflect"))
        {
            Destroy(other.gameObject);
        }
    }
}

using UnityEngine;
using System.Collections;

// Automatically destroy the gameObject after all particles have been emitted.

[RequireComponent(typeof(ParticleSystem))] // Require ParticleSystem component in the gameObject.
public class CFX_AutoDestructShuriken : MonoBehaviour {

	public bool OnlyDeactivate;

	void OnEnable()
	{
		// OnEnable restarts the check, so an object that was only deactivated is watched again
		// when it is reactivated.
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive ()
	{
		while(true) 
		{
			yield return new WaitForSeconds(0.5f);
            // IsAlive(true) also counts child systems, and it is polled every 0.5 s rather than
            // every frame.
            if (!this.GetComponent<ParticleSystem>().IsAlive(true))
            {
				if(OnlyDeactivate)
				{
					gameObject.SetActive(false);
				}
				else 
				{
					GameObject.Destroy(this.gameObject);
				}

				break;
			}
		}
	}
}

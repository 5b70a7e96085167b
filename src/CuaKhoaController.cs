/*
 * Animates a door child named Cua by scaling it along x: to 0.5 to open and to 2 to close, over
 * 0.3 seconds. Awake closes it.
 */
using UnityEngine;
using System.Collections;

public class CuaKhoaController : MonoBehaviour
{
    public int ID;//ID cua 
    public GameObject Cua { get; set; }

	// Use this for initialization
	void Awake () {
        Cua = transform.FindChild("Cua").gameObject;

        // The frame draws above the door.
        GetComponent<SpriteRenderer>().sortingOrder = 2;
        Cua.GetComponent<SpriteRenderer>().sortingOrder = 1;

        DoAction(false);
	}

    public void DoAction(bool open)
    {

        if (Cua == null)
            return;
        TweenScale ts = Cua.GetComponent<TweenScale>();
        // Removes a running tween so two tweens don't fight over the scale.
        if (ts)
            Destroy(ts);
        StartCoroutine(CoAction(open));
        
    }

    IEnumerator CoAction(bool open)
    {
        TweenScale ts = Cua.AddComponent<TweenScale>();
        ts.from = Cua.transform.localScale;
        ts.to =new Vector3(open? 0.5f:2f,1,1);
        ts.duration = 0.3f;
        ts.PlayForward();

        yield return new WaitForSeconds(.35f);
        // The tween is removed 0.35 s later, just after its 0.3 s run, leaving the final scale.
        Destroy(ts);
    }
}

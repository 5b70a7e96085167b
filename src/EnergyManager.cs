/*
 * Shows a percentage bar as two sprites: Slider0 jumps to the new width, while Slider1 shrinks
 * toward it a pixel at a time.
 */
using UnityEngine;
using System.Collections;

public class EnergyManager : MonoBehaviour {

    public UISprite Slider0,Slider1;
    public UILabel lblPercent;

    public void Init()
    {
        Slider0.width = 162;
        Slider1.width = 162;
        lblPercent.text = "100%";
    }

    public void Set(int percent)
    {
        lblPercent.text = string.Format("{0}%",percent);

        // Integer math maps 0–100 to widths 14–162; for example 50 gives 14+74=88.
        int width = 14 + 148 * percent / 100;
        Slider0.width = width;
        StartCoroutine(CoWidth(width));
        
    }

    IEnumerator CoWidth(int width)
    {
        Slider1.gameObject.SetActive(true);
        // Only shrinking animates; when the target is wider, the loop is skipped and Slider1 hides
        // at once. Each Set starts another coroutine.
        while(Slider1.width > width)
        {
            Slider1.width--;
            yield return new WaitForSeconds(0.005f);
        }
        Slider1.gameObject.SetActive(false);
    }
}

/*
 * Replaces the scene background prefab and its particle effect by index, loading both from
 * Resources, and switches which pattern object is active. BackgroundIndex caches the loaded index,
 * and Awake sets it to -1 so the first SetBackground call always loads.
 */
using UnityEngine;
using System.Collections.Generic;
public class BackgroundManager : MonoBehaviour
{
    public static BackgroundManager Instance { get; set; }
    public List<GameObject> ListPatterns;
    private List<Color32> ListBackgroundColors = new List<Color32>()
    {
         new Color32(215, 215, 215, 255),
         new Color32(129, 129, 129, 255),
         new Color32(140, 140, 140, 255),
         new Color32(131, 131, 131, 255),
        new Color32(166,166,166,255)
    };

    int BackgroundIndex { get; set; }
    ParticleSystem EnvironmentParticle { get; set; }

    // Use this for initialization
    void Awake () {
        Instance = this;
        // -1 never equals a valid index, so the first SetBackground call builds a background.
        BackgroundIndex = -1;
    }
    
    GameObject Background { get; set; }
    public void SetBackground(int index, bool ingame)
    {
        // The same index reuses the existing objects; only the random offset and color below are
        // applied again.
        if (index != BackgroundIndex)
        {
            BackgroundIndex = index;
            if (Background != null)
                Destroy(Background);
            Background = Instantiate(Resources.Load(string.Format("Backgrounds/Background{0}", index))) as GameObject;
            Background.SetActive(true);
            Background.transform.parent =  transform;
            Background.transform.localScale = new Vector3(1.26f, 1.26f, 1f);

            if (EnvironmentParticle != null)
                Destroy(EnvironmentParticle.gameObject);

            // The prefab number is index+1 after a literal 0, for example index 0 loads
            // EFF_Background_01 and index 9 loads EFF_Background_010.
            GameObject particle = Instantiate(Resources.Load(string.Format("FX/Prefabs/EFF_Background_0{0}",index+1))) as GameObject;
            // The effect is parented to the in-game camera, not to this object, so it follows the
            // view.
            particle.transform.parent = InGameController.Instance.Camera.transform;
            particle.transform.localScale = Vector3.one;
            particle.transform.localPosition = new Vector3(0, 0);
            EnvironmentParticle = particle.GetComponent<ParticleSystem>();
        }
        // Range(-65,65)*10 shifts the background sideways anywhere from -650 to 650 on every call.
        Background.transform.localPosition = new Vector3(Random.Range(-65f,65f)*10f, 0f, 0f);
        Background.GetComponent<UISprite>().color = Color.white;
    }

    public void SetPattern(int index)
    {
        foreach (GameObject go in ListPatterns)
        {
            go.SetActive(false);
        }
        // An index outside the list leaves every pattern hidden, for example -1.
        if (index >= 0 && index < ListPatterns.Count)
        {
            ListPatterns[index].SetActive(true);
        }
    }
}

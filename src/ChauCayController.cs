/*
 * Drives a pot's visuals through four particle children, built in Awake, with one of them active
 * at a time. Light-layer triggers switch between NORMAL and LIGHT_WHITE. LoadWinParticle sets
 * FINISHED, after which triggers change nothing, though the public Load methods can still change
 * the state when called directly. Charge sounds play when charging starts and when it stops.
 */
using UnityEngine;

public class ChauCayController : MonoBehaviour {
    public ParticleSystem NormalParticle;
    public ParticleSystem LifeParticle;
    public ParticleSystem DieParticle;
    public ParticleSystem WinParticle;

    public ChauCayState State {get;set;}

    void Awake()
    {
        // All four effects are built here, so the Load methods can toggle them from the first
        // frame.
        GameObject particle = Instantiate(Resources.Load("FX/Prefabs/EFF_ChauCay")) as GameObject;
        particle.transform.parent = transform;
        particle.transform.localPosition = Vector3.zero;
        NormalParticle = particle.GetComponent<ParticleSystem>();
        NormalParticle.gameObject.SetActive(true);

        particle = Instantiate(Resources.Load("FX/Prefabs/EFF_YellowGlow")) as GameObject;
        particle.transform.parent = transform;
        particle.transform.localPosition = Vector3.zero;
        LifeParticle = particle.GetComponent<ParticleSystem>();
        LifeParticle.gameObject.SetActive(false);

        particle = Instantiate(Resources.Load("FX/Prefabs/EFF_RedGlow")) as GameObject;
        particle.transform.parent = transform;
        // The red glow sits 0.35 units above the pot's origin; the other three are centered.
        particle.transform.localPosition = new Vector3(0,0.35f,0);
        DieParticle = particle.GetComponent<ParticleSystem>();
        DieParticle.gameObject.SetActive(false);

        particle = Instantiate(Resources.Load("LightWin")) as GameObject;
        particle.transform.parent = transform;
        particle.transform.localPosition = new Vector3(0, 0, 0);
        WinParticle = particle.GetComponent<ParticleSystem>();
        WinParticle.gameObject.SetActive(false);

    }

    /// <summary>
    /// A Reflect or Refract object in the pot lights it, until the pot is FINISHED.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (State != ChauCayState.FINISHED && IsLight(other))
        {
            LoadLifeParticle();
        }
    }

    /// <summary>
    /// Any light leaving resets to NORMAL; no count is kept, so a second beam still inside does not
    /// hold the charge.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if (State != ChauCayState.FINISHED && IsLight(other))
        {
            LoadNormalParticle();
        }
    }

    bool IsLight(Collider2D other)
    {
        // Both reflected and refracted beams count as light.
        return other.gameObject.layer == LayerMask.NameToLayer("Reflect") || other.gameObject.layer == LayerMask.NameToLayer("Refract");
    }

    public void LoadWinParticle()
    {
        State = ChauCayState.FINISHED;
        NormalParticle.gameObject.SetActive(false);
        LifeParticle.gameObject.SetActive(false);
        DieParticle.gameObject.SetActive(false);
        WinParticle.gameObject.SetActive(true);
    }

    public void LoadNormalParticle()
    {
        // END_CHARGE plays only when charging actually stops, not on repeated resets from NORMAL.
        if (State == ChauCayState.LIGHT_WHITE)
        {
            SoundManager.Instance.Play(SOUND.END_CHARGE);
        }
        State = ChauCayState.NORMAL;
        NormalParticle.gameObject.SetActive(true);
        LifeParticle.gameObject.SetActive(false);
        DieParticle.gameObject.SetActive(false);
    }
    /// <summary>
    /// Bắt đầu tích điện đấy
    /// </summary>
    public void LoadLifeParticle()
    {
        // Plays both START_CHARGE and CHARGING on each entry, including while already charging.
        SoundManager.Instance.Play(SOUND.START_CHARGE);
        SoundManager.Instance.Play(SOUND.CHARGING);
        State = ChauCayState.LIGHT_WHITE;
        NormalParticle.gameObject.SetActive(false);
        LifeParticle.gameObject.SetActive(true);
        DieParticle.gameObject.SetActive(false);
    }

    public void LoadDieParticle()
    {
        // The trigger handlers never set LIGHT_RED; only a direct call does.
        State = ChauCayState.LIGHT_RED;
        NormalParticle.gameObject.SetActive(false);
        LifeParticle.gameObject.SetActive(false);
        DieParticle.gameObject.SetActive(true);
    }
    
}

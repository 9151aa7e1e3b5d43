/*
 * Runs a one-shot launch meter. After Init, Update swings the bar as |sin| of a growing phase up
 * to a ceiling set by the throw power upgrade. A press, release or tap on the start button runs a
 * timed sequence that sets started, which freezes the meter and makes Update shake the stand and
 * grow the smoke. About 1.2 seconds later the sequence throws the froggy and sets really_started,
 * which ends the shake.
 */
using UnityEngine;
using System.Collections;

public class LauchMachine : MonoBehaviour
{
    public UIButton btn_start;
    public PackedSprite ps_box_gloves;
    public UIProgressBar pb_bar;
	
	public PackedSprite ps_max;

    public Transform standholder;
    public Transform FX_smoke;

	private bool started=false;
    private bool really_started = false;
    private float max_progress=-1;
    private float speed=1.0f;
    private float sign=1.0f;
    private float standRotation=0;
    private float standRotationSpeed = 0;
    private float standRotationMax = 0;
    private float actProgressbarValue=0;
		
    private float meterPhase=0;

    public void Init()
    {
        started=false;
        really_started=false;
        InitButtons();
        // The ceiling rises linearly with upgrade level. 0.5f*Level is computed first as a float,
        // so the division is not integer division: level 2 of 4 gives 0.5 + 1/4 = 0.75.
        max_progress = 0.5f + 0.5f * Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower].Level / Gamelogic.Me.upgrades[Upgrade.Type.ThrowPower].MaxLevel;
        SetPsMax();
        // Higher ceilings swing faster: a ceiling of 0.75 gives 4 + 1.275 = 5.275 radians of phase
        // per second.
        speed = 4f + max_progress * 1.7f;

        standRotation = 0;
        standRotationSpeed = 0;
        standRotationMax=0;
        standholder.rotation = Quaternion.identity;

        if (FX_smoke != null)
        {
            if (FX_smoke.GetComponent<ParticleSystem>() != null)
            {
                FX_smoke.GetComponent<ParticleSystem>().startSize = 1;
            }

            if (FX_smoke.gameObject != null)
            {

                FX_smoke.gameObject.SetActive(false);
            }
        }
        btn_start.transform.localPosition = new Vector3(0, -223, -1);
    }

    void Update()
    {
        if (!started && max_progress>=0)
        {
			if (actProgressbarValue >= max_progress)
			{
				sign = -1f;
			}
			else if(actProgressbarValue <= 0)
			{
				sign = 1f;
			}
			
			meterPhase += Time.deltaTime *speed;
			// The meter is |sin meterPhase| scaled to the ceiling. The sign flips above do not steer it,
			// but the last sign set here becomes the stand's first shake direction.
			actProgressbarValue = Mathf.Abs(Mathf.Sin(meterPhase)) * max_progress;		
			
			pb_bar.Value = Mathf.Clamp(actProgressbarValue, 0, max_progress);
        }

        if (started && !really_started)
        {
            // Swing speed grows by 100 degrees per second every second, but the allowed angle
            // widens by only one degree per second, so the stand overshoots the small bound and
            // flips direction more and more often.
            standRotationSpeed += Time.deltaTime*100;
            standRotation+= standRotationSpeed*sign*Time.deltaTime;

            standRotationMax += Time.deltaTime;

            if (standRotation > standRotationMax)
            {
                sign = -1;
            }

            if (standRotation < -standRotationMax)
            {
                sign = 1;
            }

            standholder.rotation = Quaternion.Euler(0, 0, standRotation);
            FX_smoke.GetComponent<ParticleSystem>().startSize += Time.deltaTime * 50;
        }
    }

    void InitButtons()
    {
        btn_start.gameObject.SetActive(true);
        btn_start.SetInputDelegate(OnBtn_Start_Input);
    }

    void PlayBoxing()
    {
        ps_box_gloves.PlayAnim(0);
    }

    void SetPsMax()
    {
		Vector3 pos = ps_max.transform.localPosition;
		
		// Marks the ceiling on the bar. Local y runs from -30 at zero to 105 at one, so a ceiling
		// of 0.75 gives 71.25.
		ps_max.transform.localPosition = new Vector3(pos.x, -30 + Mathf.Lerp(0,135, max_progress), pos.z);
    }

    public void HideStartButton()
    {
        btn_start.gameObject.SetActive(false);
    }

    /// <summary>
    /// Press, release and tap each start the sequence if the button allows release. The coroutine's
    /// started check lets only the first of them act.
    /// </summary>
    void OnBtn_Start_Input(ref POINTER_INFO ptr)
    {
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
                if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
                    return;
                // The coroutine runs on Gamelogic rather than on this object, so deactivating this
                // launcher does not stop a running sequence.
                Gamelogic.Instance.StartCoroutine(StartButton_OnClick());
                break;
        }
    }

    IEnumerator StartButton_OnClick()
    {
        if (!started)
        {
            // Readings above 90% of the ceiling snap to full power: with a ceiling of 0.75, a
            // value of 0.7 exceeds 0.675 and the throw gets 1.0.
            if (actProgressbarValue > 0.9f*max_progress)
            {
                actProgressbarValue = max_progress;
                pb_bar.Value = actProgressbarValue;
            }

            if (Gamelogic.GameMode.hud != null)
            {

                Gamelogic.GameMode.hud.IsInputEnabled = false;
            }
            started = true;
            if (FX_smoke != null)
            {
                if (FX_smoke.gameObject != null)
                {

                    FX_smoke.gameObject.SetActive(true);
                }
            }
            SoundManager.Instance.Play(SoundManager.SoundClips.Froggy_launch, 1);
            yield return new WaitForSeconds(1);
            PlayBoxing();
            yield return new WaitForSeconds(0.2f);
            // Throw strength is the meter reading divided by the ceiling.
            Gamelogic.Instance.Froggy.ThrowFroggy(actProgressbarValue / max_progress);

            if (FX_smoke != null)
            {
                if (FX_smoke.gameObject != null)
                {

                    FX_smoke.gameObject.SetActive(false);
                }

                if (FX_smoke.GetComponent<ParticleSystem>() != null)
                {
                    FX_smoke.GetComponent<ParticleSystem>().startSize = 1;
                }
            }
            btn_start.gameObject.SetActive(false);
            // This ends the shake branch in Update. started stays true, so the button cannot
            // relaunch until Init resets both flags.
            really_started = true;
            if (Gamelogic.GameMode.hud != null)
            {

                Gamelogic.GameMode.hud.IsInputEnabled = true;
            }
        }
    }

}

/*
 * Active ability that toggles an aiming mode and drops the poop projectile. The first Act slows
 * time to 15%, switches to the poop camera and shows the aim. The next Act spends a third of
 * poopMax and starts PoopDropCoroutine, which enables the projectile at a level-based scale and
 * after one second restores normal time and the main camera. Update clamps the stock, drives the
 * bar and calls AddActivator and AddDeactivator from the stock and the rigidbody state. ExitPoop
 * leaves aiming without dropping.
 */
using System.Collections;
using UnityEngine;
using LANRIDOR;

public class PoopAbility : ActiveAbility
{
    public Camera poopCam;
    public Camera mainCamera;

    public GameObject btnClosePoop;
    public GameObject aim;

    float currentTimeScale;

    public int poopCurrent;
    public int poopMax;

    public GameObject PopPatricles;
    public GameObject popItSelf;
    public int popRad;

    public StatBar bar;
    public override void Act()
    {
        base.Act();

        // The blast radius follows the ability level, and PoopDropCoroutine scales the drop by 1 +
        // popRad.
        popRad = level;

        if (!poopCam.enabled)
        {
            // Multiplies rather than sets, so the slowdown applies on top of the current scale;
            // the drop and ExitPoop both reset it to 1.
            Time.timeScale *= 0.15f;
            currentTimeScale = Time.timeScale;

            poopCam.enabled = true;
            mainCamera.enabled = false;
            btnClosePoop.SetActive(true);

            if (poopCurrent == 0)
            {
                AddDeactivator(this);
            }

            aim.SetActive(true);
        }
        else if (poopCam.enabled)
        {
            // Integer division: with poopMax 10 each drop costs 3, so the stock goes 10, 7, 4, 1;
            // a fourth drop goes below zero, is clamped to 0 and still happens, and the button is
            // then hidden.
            poopCurrent -= poopMax / 3;
            if (poopCurrent < 0)
            {
                poopCurrent = 0;
                ClearActivators();
            }
            StartCoroutine(PoopDropCoroutine());
            if (poopCurrent == 0)
            {
                button.gameObject.SetActive(false);
            }
        }
    }

    protected override void Update()
    {
        base.Update();
        // Clamped each frame so the bar ratio stays at or below 1.
        if (poopCurrent > poopMax)
            poopCurrent = poopMax;


        if(poopCurrent == poopMax)
        {
            AddActivator(this);
        }

        if (bar)
        {
            // Cast to float so that, for example, 4 of 10 gives 0.4 instead of integer 0.
            bar.FillAmount = (float)poopCurrent / poopMax;
        }

        // Allowed only while the animal's rigidbody is kinematic; Player turns it physical on
        // layer-20 contacts, which blocks the ability.
        if (animal.rb.isKinematic)
            RemoveDeactivator(this);
        else
        {
            AddDeactivator(this);
        }
    }

    private IEnumerator PoopDropCoroutine()
    {
        
        // Detaching keeps the particles where the drop began while the player moves; they are
        // reattached at the player's origin afterwards.
        PopPatricles.transform.parent = null;

        PopPatricles.SetActive(true);

        popItSelf.SetActive(true);

        // Set from the unit scale that PopCrush restores, so every drop matches the level.
        popItSelf.transform.localScale = Vector3.one * (1 + popRad);

        // One second of scaled time; if time is still at 15%, that is about 6.7 real seconds.
        yield return new WaitForSeconds(1f);
        Time.timeScale = 1f;
        currentTimeScale = 1f;
        PopPatricles.SetActive(false);
        PopPatricles.transform.parent = Player.Instance.transform;
        PopPatricles.transform.localPosition = new Vector3(0f,0f,0f);
        poopCam.enabled = false;
        mainCamera.enabled = true;
        btnClosePoop.SetActive(false);
        aim.SetActive(false);
    }

    public void ExitPoop()
    {
        // Matches the end of PoopDropCoroutine but leaves the stock and popItSelf unchanged.
        Time.timeScale = 1f;
        currentTimeScale = 1f;
        aim.SetActive(false);
        PopPatricles.SetActive(false);
        btnClosePoop.SetActive(false);
        poopCam.enabled = false;
        mainCamera.enabled = true;
    }
}

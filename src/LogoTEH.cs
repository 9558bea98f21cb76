/*
 * Responds to a tracked target. On detection it hides the target canvas and, if a reset is
 * pending, plays the intro animations and shows the about-us cards. On loss it shows the canvas
 * and starts a timer; more than five seconds without tracking returns both animators to their idle
 * state. The two switch methods swap the active card set, keep the toggles in step, and point
 * Swipe at that set's CardController.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoTEH : DefaultTrackableEventHandler
{
    [SerializeField] Animator Anim;
    [SerializeField] Animator LogoAnim;
    [SerializeField] GameObject TargetCanvas;

    private bool Reset = true;


    [SerializeField] GameObject ContactUsCards;
    [SerializeField] GameObject AboutUsCards;

    [SerializeField] Toggle ContactUsToggle;
    [SerializeField] Toggle AboutUsToggle;
    float ReloadTimer;
    bool Reload;

    [SerializeField] Swipe SwipeScript;
    // Update is called once per frame
    void Update()
    {
        if(Reload)
        {
            ReloadTimer += Time.deltaTime;

            if(ReloadTimer > 5f)
            {
                Reset = true;
                Reload = false;

                Anim.Play("New State");
                LogoAnim.Play("New State");
            }
        }
    }

    protected override void OnTrackingFound()
    {
        base.OnTrackingFound();
        TargetCanvas.SetActive(false);

        // Clearing Reload cancels a pending reset, so the intro is not replayed if tracking
        // returns within five seconds.
        Reload = false;
        ReloadTimer = 0f;

        if (Reset)
        {
            Anim.Play("InitialAnimate");
            LogoAnim.Play("Anim_clip");
            SwitchContentAbout();
            Reset = false;
        }
    }

    protected override void OnTrackingLost()
    {
        base.OnTrackingLost();

        Reload = true;
        TargetCanvas.SetActive(true);
    }

    public void SwitchContentContact()
    {
        SwipeScript.CC = ContactUsCards.GetComponent<CardController>();
        ContactUsToggle.isOn = true;
        AboutUsToggle.isOn = false;

        ContactUsCards.SetActive(true);
        AboutUsCards.SetActive(false);
    }
    public void SwitchContentAbout()
    {
        SwipeScript.CC = AboutUsCards.GetComponent<CardController>();
        AboutUsToggle.isOn = true;
        ContactUsToggle.isOn = false;

        ContactUsCards.SetActive(false);
        AboutUsCards.SetActive(true);
    }
}

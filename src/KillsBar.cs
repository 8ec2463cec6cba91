/*
 * Shows the world's kill total filling toward requiredKills on the score screen. Start reads the
 * saved kills, reports this run's kills and shows the shrine button if that report returns
 * respins. After animationDelay seconds, FixedUpdate drives a CurveTicker so the bar counts from
 * the old total to the new one, with tick sounds and fireworks on each completed lap.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillsBar : MonoBehaviour
{
    public Text killsText;
    public Image bar;

    public CurveTicker motion;

    public FloatingShrineButton floatingShrineButton;

    int startKills, runKills;
    public int requiredKills = 500;
    public float animationDelay = 2.0f;

    public Animator[] fireWorksAnimators;

    int previousCurrentKills;

    float previousFillAmount;

    void Start()
    {
        var levelGenerator = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>();
        startKills = InfiniteDataManager.GetKills(levelGenerator.worldName);
        previousCurrentKills = startKills;
        runKills = Camera.main.GetComponent<InfiniteScoreManager>().Kills;
        // The saved total is read before ReportKills, so startKills is the pre-run value used as
        // the animation's starting point.
        int amountOfRespins = InfiniteDataManager.ReportKills(levelGenerator.worldName, runKills, requiredKills);
        if(amountOfRespins > 0)
        {
            floatingShrineButton.gameObject.SetActive(true);
        }

        UpdateUI();
        // The component is disabled so FixedUpdate does not tick until StartAnimation re-enables
        // it after the delay.
        enabled = false;
        Invoke("StartAnimation", animationDelay);
    }

    static string tickSound = "Score/Time Tick Sound";

    void FixedUpdate()
    {
        motion.Tick();
        UpdateUI();
    }

    void StartAnimation()
    {
        enabled = true;
    }

    void UpdateUI()
    {
        // For example, with requiredKills 500, start 480 and run 40, the count reaches 500 when
        // the blend gives 500. That shows "500 / 500" with a full bar instead of 0, and the count
        // ends at 520, showing "20 / 500" at fill 0.04.
        float currentKills = startKills + motion.Value * runKills;
        int roundedCurrentKills = (int)Mathf.Round(currentKills);
        int currentKillsProgress = roundedCurrentKills % requiredKills;
        float progress = currentKills / (float)requiredKills % 1.0f;
        if(roundedCurrentKills != 0 && currentKillsProgress == 0)
        {
            currentKillsProgress = requiredKills;
            progress = 1.0f;
        }

        killsText.text = currentKillsProgress + " / " + requiredKills;

        bar.fillAmount = progress;

        // Fireworks fire when the fill reaches exactly 1, or when it drops (a lap wrapped) from
        // any value other than 1. This gives one burst per lap whether or not the full frame was
        // drawn.
        if ((previousFillAmount > bar.fillAmount && previousFillAmount != 1.0f)
            || (bar.fillAmount == 1.0f && previousFillAmount != 1.0f))
            ShootFireWorks();

        previousFillAmount = bar.fillAmount;

        // Animation stops once the ticker reports Off; the last UpdateUI call has already drawn
        // the final value.
        if (motion.Off)
            enabled = false;

        // A tick plays whenever the displayed count changes, so fast animation produces at most
        // one tick per FixedUpdate.
        if(currentKillsProgress != previousCurrentKills)
        {
            SoundManager.PlaySound(tickSound);
        }

        previousCurrentKills = currentKillsProgress;
    }

    void ShootFireWorks()
    {
        for (int i = 0; i < fireWorksAnimators.Length; i++)
        {
            fireWorksAnimators[i].SetTrigger("Fire");
        }
    }
}

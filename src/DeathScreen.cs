/*
 * Runs the end-of-run flow. Activate turns off camera input and opens the continue screen after
 * activationDelay seconds; ActivateInstantly opens it at once. From the continue screen the player
 * either continues, which respawns the ninja at the next level piece, or leaves through
 * ExitContinueScreen, which shows the result screen, stores the score and compares it with the
 * world's high score. In challenge mode OpenDeathScreen skips the continue step and goes straight
 * to the results. Update maps Escape to leaving the continue screen or returning to the main menu,
 * depending on where the continue panel sits.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathScreen : MonoBehaviour
{
    public GameObject continueScreen, resultScreen, newHighScoreObject, noHighScoreObject, continueScreenRaycastBlocker, continueScreenOverlay, scoreCanvasObject, continueHideParent;
    public Text scoretext, scoreScreenScoreText, oldHighScoreText;

    LevelGenerator levelGenerator;
    public Animator continueScreenAnimator, moneyBoxAnimator, centerTextAnimator, scoreTextAnimator;
    public MoneyText moneyText;
    public CurveTicker challengeGameOverMotion;
    public GameObject sideButtonsCanvas, removeAdsButton, moreGarrizaButton;
    /// <summary>
    /// Cached in Start from the continue animator's object; Update reads its anchored y to tell
    /// which screen is showing.
    /// </summary>
    RectTransform continueRectTransform;

    public AdButton continueAdButton;

    /// <summary>
    /// Set only through ActivateChallengeMode; it decides whether the continue screen is skipped
    /// and whether ExitContinueScreen touches the ninja's death spot.
    /// </summary>
    bool challengeScene = false;
    public void ActivateChallengeMode() { challengeScene = true; }
    public bool ChallengeModeOn { get { return challengeScene; } }

    static string continueSound = "Score/3Stars";

    void Start()
    {
        levelGenerator = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>();
        // Spawning stays locked from the previous run's death screen until a new run starts.
        Spawner.UnlockSpawning();
        continueRectTransform = continueScreenAnimator.GetComponent<RectTransform>();
    }

    public void ShowLeaderboard()
    {
        InfiniteSocialGateway.Instance.ShowLeaderboardUI(levelGenerator.worldName);
    }

    void Update()
    {
        if (EventSystemInputManager.InputOn && Input.GetKeyDown(KeyCode.Escape))
        {
            // Once the result screen is active and the continue panel has moved below y = -30,
            // Escape goes to the main menu. Otherwise Escape exits the continue screen only when
            // the panel's y is exactly -1.0; any other position ignores the key.
            if (resultScreen.activeSelf && continueRectTransform.anchoredPosition.y < -30.0f)
            {
                BackToMainMenu();
            }
            else if (continueRectTransform.anchoredPosition.y == -1.0f)
            {
                ExitContinueScreen();
            }
        }
    }

    public float activationDelay = 3.0f;
    public void Activate()
    {
        // Invoke looks the method up by its name string, so renaming OpenDeathScreen without
        // updating this literal stops the screen from ever opening.
        Invoke("OpenDeathScreen", activationDelay);
        Camera.main.GetComponent<InputManager>().InputOff();
    }

    public void ActivateInstantly()
    {
        // CancelInvoke with no arguments drops every pending Invoke on this behaviour, so a
        // delayed open started by Activate cannot open the screen a second time.
        CancelInvoke();
        OpenDeathScreen();
    }

    public void Restart()
    {
        // Input is switched off before the loading screen starts, so buttons cannot be pressed
        // again while the current scene reloads by its build index.
        EventSystemInputManager.ToggleInput(false);
        BackgroundRandomizer.ActivatePlayMusicOnStart();
        LoadingScreen.instance.Activate(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void BackToMainMenu()
    {
        LoadingScreen.instance.Activate("Main Menu");
    }

    public void OpenDeathScreen()
    {
        continueHideParent.SetActive(true);
        scoretext.text = GetComponent<InfiniteScoreManager>().Score.ToString();
        moneyBoxAnimator.SetBool("Visible", true);
        continueScreenAnimator.SetBool("Visible", true);
        // Spawning stays locked from here on; ContinueGame does not unlock it.
        Spawner.LockSpawning();
        GameObject.FindGameObjectWithTag("Saw Chaser").GetComponent<SawChaser>().Pause();
        moneyText.UpdateText(InfiniteDataManager.GetMoneyAmount());

        Camera.main.GetComponent<CameraFollow>().followOn = false;
        Camera.main.GetComponent<CameraFollow>().ResetZoom();

        continueAdButton.RefreshAdAvailability();

        // In challenge mode the continue UI is hidden again at once and the results are shown in
        // the same frame.
        if(challengeScene)
        {
            continueHideParent.SetActive(false);
            ExitContinueScreen();
        }
    }

    void HandleSideButtonsActivation()
    {
        sideButtonsCanvas.SetActive(true);
        if (InfiniteDataManager.AreAdsRemoved())
        {
            removeAdsButton.SetActive(false);
        }
    }

    public void ExitContinueScreen()
    {
        continueScreenRaycastBlocker.SetActive(true);
        CloseContinueScreen();
        HandleSideButtonsActivation();
        resultScreen.SetActive(true);
        continueScreenOverlay.SetActive(true);
        continueScreenAnimator.SetTrigger("Game Over");
        scoreCanvasObject.SetActive(false);
        if (!challengeScene)
            GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>().deathSpot.gameObject.SetActive(false);
        // The saw chaser is deactivated here, after OpenDeathScreen only paused it.
        GameObject.FindGameObjectWithTag("Saw Chaser").SetActive(false);

        int score = GetComponent<InfiniteScoreManager>().Score;
        scoreScreenScoreText.text = score.ToString();

        // RegisterScore returning false shows the "no high score" object with the stored best.
        // Returning true leaves the new-high-score object as it is and sends the score to the
        // social gateway.
        if (!InfiniteDataManager.RegisterScore(levelGenerator.worldName, score))
        {
            newHighScoreObject.SetActive(false);
            noHighScoreObject.SetActive(true);
            oldHighScoreText.text = InfiniteDataManager.GetHighScore(levelGenerator.worldName).ToString();
        }
        else
        {
            InfiniteSocialGateway.ReportScore(levelGenerator.worldName, score);
        }

        SoundManager.PlaySound("Fubu/Stop Music");
    }

    void CloseContinueScreen()
    {
        continueScreenAnimator.SetBool("Visible", false);
        continueScreenRaycastBlocker.SetActive(true);
    }

    public void ContinueGame()
    {
        moneyBoxAnimator.SetBool("Visible", false);
        CloseContinueScreen();
        // The pending level-piece spawners are cleared before the respawn, and the ninja is placed
        // at the spawn position of the level generator's next piece.
        levelGenerator.ClearLevelPieceSpawners();
        Ninja ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
        ninja.Respawn(levelGenerator.NextPiece.NinjaSpawnPosition);
        Camera.main.GetComponent<CameraFollow>().ResetForContinue();
        ninja.deathSpot.ActivateContinuation();
        SoundManager.PlaySound(continueSound);
    }

    public void Promote()
    {
        Application.OpenURL(PromoButton.url);
    }
}

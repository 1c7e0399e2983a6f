/*
 * Drives the game-over scene: it scores a cleared level, credits the cash and unlocks the next
 * level in PlayerPrefs, and sets up the result panels and buttons. Start runs Level_Manager once,
 * and Level_Manager reads the shared GameConstantLocal values left by the previous scene. Button
 * handlers record the current scene index in GameConstantLocal.SceneIndex.Previous before loading
 * another scene, so the next scene can tell where it came from. Update polls AdsManagerKG each
 * frame to learn when a rewarded video ends, then grants the stored reward through
 * RewardedVideoStatus.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
    [SerializeField]
    private GameObject MainPanal;
    [SerializeField]
    private GameObject EarnBonusSatisticsPanal;
    [SerializeField]
    private GameObject LoadingPanal;
    [SerializeField]
    private GameObject RateUsPanal;

    [SerializeField]
    private AudioSource ButtonClickSound;

    [SerializeField]
    private GameObject CongratulationsMessage;
    [SerializeField]
    private Text GameOverTextField;
    [SerializeField]
    private Text AccuracyHeading;
    [SerializeField]
    private GameObject LevelFieldParent;
    [SerializeField]
    private Text LevelTextField;
    [SerializeField]
    private Text AccuracyTextField;
    [SerializeField]
    private Text KillsTextField;
    [SerializeField]
    private Text HeadshotTextField;
    [SerializeField]
    private Text TimeTextField;
    [SerializeField]
    private Text TotalTextField;
    [SerializeField]
    private GameObject NextLevelButton;
    [SerializeField]
    private GameObject RetryButton;
    [SerializeField]
    private GameObject ReplayButton;
    [SerializeField]
    private GameObject LevelSelectionButton;
    [SerializeField]
    private GameObject RateUsButton;
    /// <summary>
    /// Final level total, including the accuracy bonus or penalty; stays 0 unless Level_Manager
    /// scored a cleared level.
    /// </summary>
    private int Reward;

    [SerializeField]
    private Text FreeCoinsText;

    private string rewardedText;
    /// <summary>
    /// Amount the rewarded video adds on completion; it equals Reward, so watching the video pays
    /// the level total a second time.
    /// </summary>
    private int rewardedCash;

    /// <summary>
    /// Exactly one of these panels is shown at a time; _ChangePanal enforces that.
    /// </summary>
    enum UserInterfacePanal
    {
        Main,
        Loading,
        RateUs,
        BonusStatistics
    }
    public GameObject removeAds, rewardedVideoButton, reward;
    // Use this for initialization
    void Start () {
        
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowBanner();
        }
        // Resetting the panel state here must come before Level_Manager, which may switch to the
        // statistics panel and turn the message back on.
        CongratulationsMessage.SetActive(false);
        _ChangePanal(UserInterfacePanal.Main);
        Level_Manager();

        AudioSource MenuSound = GameObject.Find("MenuSound").GetComponent<AudioSource>();
        MenuSound.Play();

        int RateUsPanelCountDown = PlayerPrefs.GetInt("RateUsPanalCountDown", GameConstantLocal.GamePlayerPrefs.DefaultValues.Rating.RateUsPanalCountDown);
        // The countdown only moves after a cleared level reached straight from gameplay while the
        // game is unrated. Example: stored 1 becomes 0, so OK_Button offers the rate panel; the
        // next clear gives -1, which wraps to 2, so the panel returns every third clear.
        if (GameConstantLocal.SceneIndex.Previous == GameConstantLocal.SceneIndex.GamePlay && PlayerPrefs.GetInt("GameRated", GameConstantLocal.GamePlayerPrefs.DefaultValues.Rating.GameRated) == 0 && GameConstantLocal.GameOverPossibility == GameConstantLocal.GameOverPossibilities.LevelCleared)
        {
            RateUsPanelCountDown--;
            if(RateUsPanelCountDown < 0)
            {
                RateUsPanelCountDown = 2;
            }
            PlayerPrefs.SetInt("RateUsPanalCountDown", RateUsPanelCountDown);
        }
    }
    private void Update()
    {
        // Hides the remove-ads button as soon as the Ads preference reads 1, even if that happens
        // while this scene is open.
        if (PlayerPrefs.GetInt("Ads") == 1 && removeAds.activeSelf)
        {
            removeAds.SetActive(false);
        }
        // Polls the ad manager's callback flag every frame; the completed flag is cleared after
        // use so the same completion is not paid twice.
        if(AdsManagerKG.rewardedVideoCallBackReturned)
        {
            this.RewardedVideoStatus(AdsManagerKG.rewardedVideoCompleted);
            AdsManagerKG.rewardedVideoCompleted = false;
        }
    }
    #region Button_Calls
    public void OK_Button()
    {
        ButtonClickSound.Play();
        // The rate panel appears only when the countdown is exactly 0 and the game is unrated; any
        // other value returns to the main panel.
        if (PlayerPrefs.GetInt("RateUsPanalCountDown", GameConstantLocal.GamePlayerPrefs.DefaultValues.Rating.RateUsPanalCountDown) == 0 && PlayerPrefs.GetInt("GameRated", GameConstantLocal.GamePlayerPrefs.DefaultValues.Rating.GameRated) == 0)
        {
            _ChangePanal(UserInterfacePanal.RateUs);
        }
        else
        {
            _ChangePanal(UserInterfacePanal.Main);
        }
    }

    public void _RateUs()
    {
        // Marked as rated before opening the store, so neither the Start countdown nor this OK
        // check offers the panel again.
        PlayerPrefs.SetInt("GameRated", 1);
        ButtonClickSound.Play();
        Application.OpenURL("market://details?id=" + "com.zalrato.police.shooting.android");
        _ChangePanal(UserInterfacePanal.Main);
    }

    public void Ask_Later_Button()
    {
        _ChangePanal(UserInterfacePanal.Main);
        ButtonClickSound.Play();

    }


    public void Gun_Selection_Button()
    {
        // Stores this scene's index before leaving so the destination scene knows it came from
        // game over.
        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;
        ButtonClickSound.Play();
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        SceneManager.LoadScene(GameConstantLocal.SceneIndex.GunSelection);
    }
    public void Level_Selection_Button()
    {

        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;
        ButtonClickSound.Play();
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        SceneManager.LoadScene(GameConstantLocal.SceneIndex.LevelSelection);
    }

    public void Replay_Button()
    {
        // Ads are shown only while the Ads preference is 0.
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowStaticInterstitial();
            AdsManagerKG.HideBanner();
        }
        ButtonClickSound.Play();
        StopCoroutine("Game_Play");
        StartCoroutine(Game_Play());
    }
    public void More_Games_Button_Pressed()
    {
        ButtonClickSound.Play();
        Application.OpenURL("market://search?q=pub:Privevio+Games");
    }
    public void Next_Level_Button()
    {

        ButtonClickSound.Play();
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowStaticInterstitial();
            AdsManagerKG.HideBanner();
        }

        // The stored level is raised before Game_Play starts the load, so the reload works from
        // the next level.
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel);
        CurrentLevel++;
        PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);
        StartCoroutine(Game_Play());
    }

    #endregion

    IEnumerator Game_Play()
    {
        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;
        ButtonClickSound.Play();
        // Loads the scene one build index below this one, and shows the loading panel while the
        // async load runs.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex - 1);
        _ChangePanal(UserInterfacePanal.Loading);
        yield return 0;
    }


    /// <summary>
    /// Builds the whole result screen. Scoring, cash and unlocking run only for a cleared level
    /// reached from gameplay; button layout and heading text are set for every outcome.
    /// </summary>
    void Level_Manager()
    {
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel);


        if (GameConstantLocal.GameOverPossibility == GameConstantLocal.GameOverPossibilities.LevelCleared && GameConstantLocal.SceneIndex.Previous == GameConstantLocal.SceneIndex.GamePlay)
        {

            // Worked example: level 2, 5 kills, 2 headshots gives 2*3398+1700 = 8496, plus 250 and
            // 300, for a subtotal of 9046. RemainingTime is displayed but does not enter the
            // total.
            int LevelPoint = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel) * 3398 + 1700;
            int KillPoint = GameConstantLocal.Kills * 50;
            int HeadshotPoint = GameConstantLocal.HeadShots * 150;
            int Time = GameConstantLocal.RemainingTime;
            int AccuarcyPoint;
            int SubTotal = LevelPoint + KillPoint + HeadshotPoint;
            // Accuracy bands scale the subtotal: above 99 adds 30%, above 86 adds 25%, above 66
            // adds 20%, above 56 adds 10%, above 41 adds nothing, above 26 takes 10%, and anything
            // lower takes 20%. With 9046 and 90% accuracy: (int)(9046*0.25) = 2261, so the total
            // is 11307.
            if (GameConstantLocal.accuracyPercentage > 99)
            {
                AccuarcyPoint = (int)(SubTotal * 0.3f);
            }
            else if (GameConstantLocal.accuracyPercentage > 86)
            {
                AccuarcyPoint = (int)(SubTotal * 0.25f);
            }
            else if (GameConstantLocal.accuracyPercentage > 66)
            {
                AccuarcyPoint = (int)(SubTotal * 0.2f);
            }
            else if (GameConstantLocal.accuracyPercentage > 56)
            {
                AccuarcyPoint = (int)(SubTotal * 0.1f);
            }
            else if (GameConstantLocal.accuracyPercentage > 41)
            {
                AccuarcyPoint = 0;
            }
            else if (GameConstantLocal.accuracyPercentage > 26)
            {
                // Casting to int truncates toward zero, so 9046 * -0.1 gives -904, not -905.
                AccuarcyPoint = (int)(SubTotal * -0.1f);
            }
            else
            {
                AccuarcyPoint = (int)(SubTotal * -0.2f);
            }

            AccuracyHeading.text = "Accuracy " + GameConstantLocal.accuracyPercentage + "%";
            // A zero accuracy value keeps whatever color the field already had.
            if(AccuarcyPoint < 0)
            {
                AccuracyTextField.color = Color.red;
            }
            else if(AccuarcyPoint > 0)
            {
                AccuracyTextField.color = Color.green;
            }

            SubTotal = LevelPoint + AccuarcyPoint + KillPoint + HeadshotPoint;



            int CurrentCash = PlayerPrefs.GetInt("CurrentCash", GameConstantLocal.GamePlayerPrefs.DefaultValues.Cash.CurrentCash);
            // A negative total lowers the stored cash.
            CurrentCash = CurrentCash + SubTotal;
            PlayerPrefs.SetInt("CurrentCash", CurrentCash);

            Reward = SubTotal;

            rewardedCash = Reward;
            rewardedText = "You have successfully Doubled your Coins.";

            LevelTextField.text = LevelPoint.ToString();
            AccuracyTextField.text = AccuarcyPoint.ToString();
            KillsTextField.text = KillPoint.ToString();
            HeadshotTextField.text = HeadshotPoint.ToString();
            TimeTextField.text = Time.ToString();
            TotalTextField.text = SubTotal.ToString();

            if (SubTotal < 0)
            {
                TotalTextField.color = Color.red;
            }

            _ChangePanal(UserInterfacePanal.BonusStatistics);

            int UnlockLevel = PlayerPrefs.GetInt("UnlockedLevels", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.UnlockedLevels);

            // A new level unlocks only when the played level is both the highest unlocked and
            // below LastLevel. Replaying an earlier level unlocks nothing, and a level number
            // above LastLevel shows the congratulations message instead.
            if (PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel) <= GameConstantLocal.Level.LastLevel)
            {
                if (PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel) == UnlockLevel)
                {
                    if(PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel) < GameConstantLocal.Level.LastLevel)
                    {
                        UnlockLevel++;
                        PlayerPrefs.SetInt("UnlockedLevels", UnlockLevel);
                    }

                }
            }
            else
            {
                CongratulationsMessage.SetActive(true);
            }
            if (PlayerPrefs.GetInt("GameRated", GameConstantLocal.GamePlayerPrefs.DefaultValues.Rating.GameRated) == 0)
            {
                RateUsButton.SetActive(true);
            }

        }
        // CurrentLevel was read at the top of this method, so it is the level just played. A clear
        // below the last level offers Next and Replay; a failure or a clear of the last level
        // offers Retry and level selection.
        if (GameConstantLocal.GameOverPossibility == GameConstantLocal.GameOverPossibilities.LevelCleared && CurrentLevel < GameConstantLocal.Level.LastLevel)
        {

            NextLevelButton.SetActive(true);
            RetryButton.SetActive(false);
            ReplayButton.SetActive(true);
            LevelSelectionButton.SetActive(false);
        }
        else
        {

            NextLevelButton.SetActive(false);
            RetryButton.SetActive(true);
            ReplayButton.SetActive(false);
            LevelSelectionButton.SetActive(true);

            if (GameConstantLocal.GameOverPossibility == GameConstantLocal.GameOverPossibilities.LevelCleared && CurrentLevel == GameConstantLocal.Level.LastLevel)
            {
                // On the last level the Retry button's first child text is relabelled, because
                // there is no next level to go to.
                RetryButton.transform.GetChild(0).GetComponent<Text>().text = "Replay";
                CongratulationsMessage.SetActive(true);
            }
        }

        if (GameConstantLocal.GameOverPossibility == GameConstantLocal.GameOverPossibilities.LevelCleared)
        {
            // The two failure outcomes are compared as int casts of the LevelFailed values; any
            // other value leaves the heading text as it was.
            GameOverTextField.text = "Level Cleared";
        }
        else if (GameConstantLocal.GameOverPossibility == (int)GameConstantLocal.GameOverPossibilities.LevelFailed.LifeEnd)
        {
            GameOverTextField.text = "You are killed";
        }
        else if (GameConstantLocal.GameOverPossibility == (int)GameConstantLocal.GameOverPossibilities.LevelFailed.CiviliansDied)
        {
            GameOverTextField.text = "Civilian Killed";
        }


    }

    /// <summary>
    /// Activates the requested panel and deactivates the other three, so every call leaves one
    /// panel visible.
    /// </summary>
    void _ChangePanal(UserInterfacePanal Panal)
    {
        if (Panal == UserInterfacePanal.Main)
        {
            MainPanal.SetActive(true);
        }
        else
        {
            MainPanal.SetActive(false);
        }

        if (Panal == UserInterfacePanal.Loading)
        {
            LoadingPanal.SetActive(true);
        }
        else
        {
            LoadingPanal.SetActive(false);
        }

        if (Panal == UserInterfacePanal.RateUs)
        {
            RateUsPanal.SetActive(true);

        }
        else
        {
            RateUsPanal.SetActive(false);

        }

        if (Panal == UserInterfacePanal.BonusStatistics)
        {
            EarnBonusSatisticsPanal.SetActive(true);

        }
        else
        {
            EarnBonusSatisticsPanal.SetActive(false);

        }
    }

    public void onClickRewardedVideo()
    {
        AdsManagerKG.CheckRewardedVideoInterstitialAvailablity();
        // Resets the time scale to 1 before any ad is shown.
        Time.timeScale = 1;
        if (AdsManagerKG.rewardedVideoAvailability)
        {
            AdsManagerKG.ShowRewardedVideoInterstitial();
        }else
        {
            // When no video is available, the reward popup is reused to show a notice: the first
            // child's first text is the title and its second text is the body.
            reward.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Oopsss!";
            reward.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = "No Offers Currently Available";
            reward.SetActive(true);
        }

    }

    public void CloseReward()
    {
        reward.SetActive(false);
        // Also hides the rewarded-video button, so the offer cannot be opened again from this
        // screen.
        rewardedVideoButton.SetActive(false);
    }

    void RewardedVideoStatus(bool completed)
    {
        // Only a completed video pays out; an incomplete one shows nothing.
        if (completed)
        {
            // A missing CurrentCash counts as 25000 here too, so a lost level's video (which adds
            // 0) leaves a new player's starting balance.
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash", GameConstantLocal.GamePlayerPrefs.DefaultValues.Cash.CurrentCash) + rewardedCash);

            reward.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Congrats!";
            reward.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = rewardedText;
            reward.SetActive(true);
        }
    }
}

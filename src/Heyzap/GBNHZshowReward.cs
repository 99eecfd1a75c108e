/*
 * Fetches a Heyzap incentivized ad, shows it once it is available, and adds 500 to the score when
 * it completes. Awake starts the fetch and a countdown. Update counts down, shows the ad and tells
 * the btnGBNHZReward button through Reward, or calls Fail when time runs out, and then destroys
 * this object. A display listener pauses time while the ad is on screen.
 */
using UnityEngine;

public class GBNHZshowReward : MonoBehaviour
{
    float loadtime = 3.5f;
    float updatetime = 10000;
    float t;
    bool showOnEnable = true;
    bool isPause;
    
    void Awake()
    {
        loadtime = 3.5f;
        updatetime = 10000;
        ShowReward();
    }
    
    void Start()
    {
        // Only the show, hide and completion states do anything; every other state is ignored.
        Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
        {
            if (adState.Equals("show"))
            {  PauseOn(); }
            if (adState.Equals("hide"))
            {
                PauseOff();
            }
            if (adState.Equals("incentivized_result_complete"))
            {
                GameController.Instance.scores += 500;
                GameController.Instance.sc1.UpdSc();
                GameController.Instance.sc2.UpdSc();
            }
            if (adState.Equals("click"))
            { }
            if (adState.Equals("failed"))
            { }
            if (adState.Equals("available"))
            { }
            if (adState.Equals("fetch_failed"))
            { }
            if (adState.Equals("audio_starting"))
            { }
            if (adState.Equals("audio_finished"))
            { }
        };

        Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
    }

    void PauseOn()
    {
        // Remembers that the game was already paused, so PauseOff keeps it paused instead of
        // resuming.
        if (Time.timeScale == 0){ isPause = true;}
        Time.timeScale = 0;
    }

    void PauseOff()
    {
        Time.timeScale = 1;
        if (isPause)
        {
            Time.timeScale = 0;
            isPause = false;
        }
    }

    public void ShowReward()
    {
        t = loadtime;
        Heyzap.HZIncentivizedAd.Fetch();
    }

    void Update()
    {
        // Unscaled time keeps the countdown running even while timeScale is 0.
        t -= Time.unscaledDeltaTime;
        // With loadtime 3.5, nothing is checked for the first 1.5 seconds; availability is polled
        // only while t is between 2 and 0.
        if (t < 2f)
        {
            if (t < 0f)
            {
                GameObject.Find("btnGBNHZReward").GetComponent<GBNHZbtnReward>().Fail();
                Destroy(gameObject);
                return;
            }
            if (Heyzap.HZIncentivizedAd.IsAvailable())
            {
                t = updatetime;
                Heyzap.HZIncentivizedAd.Show();
                GameObject.Find("btnGBNHZReward").GetComponent<GBNHZbtnReward>().Reward();
                Destroy(gameObject);
            }
        }
    }
}

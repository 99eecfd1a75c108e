/*
 * Drives a reward button's label. Pressing the button spawns the rewardedVideo prefab and shows
 * the loading text, and Reward or Fail restores the earn text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GBNHZbtnReward : MonoBehaviour
{
    public GameObject rewardedVideo;

    public string TextErn = "Earn 500 gold";
    public string TextLoading = "Loading...";
    public Text text;
    public bool loading;

    

    public void Reward(){
        loading = false;
        text.text = TextErn;
    }

    public void Fail(){
        loading = false;
        text.text = TextErn;
    }

    public void ShowRewardedVideo(){
        // Until Reward or Fail clears the flag, repeated presses spawn nothing more.
        if (!loading){
            loading = true;
            text.text = TextLoading;
            Instantiate(rewardedVideo);
        }
    }
}

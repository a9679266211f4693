/*
 * Grants an ad reward picked by the shared GameLogic.Instance.mRewardType: 1 adds 100000 gold, 2
 * creates a main-menu bubble, and any other value does nothing.
 */
using UnityEngine;

public class AdReward : MonoBehaviour 
{
    public void Reward() 
    {
        GameLogic.Log("fu AdReward reward " + GameLogic.Instance.mRewardType);

        if (GameLogic.Instance.mRewardType == 1)
        {
            GameLogic.Instance.AddGold(100000, TableManager.GetString("ad_reward"));
            GameLogic.ShowToast(TableManager.GetString("ad_reward"));
            // Resetting to 0 makes a repeated call grant nothing until the type is set again.
            GameLogic.Instance.mRewardType = 0;
        }
        else if (GameLogic.Instance.mRewardType == 2)
        {
            UIMainMenu.Instance.CreateBubble(3, 30);
            GameLogic.ShowToast(TableManager.GetString("ad_reward"));
            GameLogic.Instance.mRewardType = 0;
        }
    }
}

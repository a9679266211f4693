using UnityEngine;

/// <summary>
/// Lives on the main scene: loads the tables on Awake, keeps the gold and saves the game each day.
/// </summary>
public class GameLogic : MonoBehaviour {

    public static GameLogic Instance;

    //广告奖励类型，见AdReward
    public int mRewardType;

    void Awake() {
        Instance = this;
        TableManager.Instance.InitTable();
    }

    public static bool isChineseLanguage() {
        SystemLanguage language = Application.systemLanguage;
        return language == SystemLanguage.Chinese
            || language == SystemLanguage.ChineseSimplified
            || language == SystemLanguage.ChineseTraditional;
    }

    /// <summary>
    /// A negative amount is a cost. The reason and the amount go to the log.
    /// </summary>
    public void AddGold( long gold, string reason ) {
        PlayerData.Instance.gold += gold;
        Log( reason + " " + gold );
    }

    public static void Log( string msg ) {
        Debug.Log( msg );
    }

    /// <summary>
    /// There is no device toast here, so the text goes to the log.
    /// </summary>
    public static void ShowToast( string msg ) {
        Log( msg );
    }

    /// <summary>
    /// Runs once a game day, after the date has moved on, and keeps the save current.
    /// </summary>
    public void DailyLogic() {
        PlayerData data = PlayerData.Instance;
        Log( "day " + data.timeYear + "/" + data.timeMonth + "/" + data.timeWeak + "/" + data.timeDay );
        PlayerData.SaveGameData();
    }
}

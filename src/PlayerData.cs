/*
 * Holds the whole save state, stored as JSON through JsonUtility under the PlayerPrefs key
 * "playerdata". The first read of Instance loads that JSON and falls back to a fresh default
 * object. Loading also pushes the saved level into LevelManager, so that first access can create
 * the LevelManager object and switch the visible level. CheckPlayerDataFormat runs on both load
 * and save.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData {

    public string name = "";//游戏工作室名字
    public int level;//0 - 3
    public int day = 1;//引导中当前日期
    public int[] uiBubble = new int[4];//引导中气泡。

    //游戏内时间
    public int timeYear = 1;
    public int timeMonth = 1;
    public int timeWeak = 1;
    public int timeDay = 1;

    public long gold = 70000;//当前团队资金
    public long fans;//当前粉丝数

    public int mGameIndex = 1;//玩家成功发布的游戏数量。
    public GameInfo mGameInfo;//当前制作的游戏
    public GameInfo mSellInfo;//当前要出售的游戏

    public List<GameInfo> gameHistory = new List<GameInfo>();//历史游戏

    public List<FunctionMsg> funMsgs = new List<FunctionMsg>();//历史功能开发记录
    public List<string> platformIP = new List<string>(); //购买的发行平台
    public List<string> comboRecord = new List<string>();
    public int mBestDesign;//幕后企划等级
    public int mBestSkill;//娱乐系统等级
    
    public List<int> exp = new List<int>();
    public List<int> mEngineLevel = new List<int>(); //引擎研发等级

    public List<int> sUnlockTheme = new List<int>(); //商业软件解锁

    public bool isTutorial = true;//是否需要显示新手教程（编辑器可设置为false）

    public List<Staff> mStaffs = new List<Staff>();//当前聘用的员工

    public int gameReportCnt;//完成游戏报告的总次数

    public long fansLandmark = 1;//粉丝数的里程碑
    public long sellLandmark = 10000;//游戏制作总费用的里程碑

    public int contractWorkYear; //立即完成所有商业软件合同时的时间
    public int contractWorkMonth;//立即完成所有商业软件合同时的时间

    public List<int> mLastDevthemeRecord = new List<int>();//玩家最近制作的三个游戏的主题
    public string mLastRankTime = string.Empty;//玩家获取derer商店排名的记录
    public bool hintNewOffice1 = false;//是否显示过了需要购买新办公室的提示
    public long hintNewOfficeLimit = 200000L;//显示新办公室提示的粉丝数限制

    /// <summary>
    /// Seeds nine zeros in exp and in mEngineLevel, and unlocks themes 0 to 4.
    /// </summary>
    public PlayerData() {
        for (int i = 0; i < 9; i++) {
            exp.Add (0);
        }
        for (int i = 0; i < 9; i++) {
            mEngineLevel.Add (0);
        } 
        for (int i = 0; i < 5; i++) {
            sUnlockTheme.Add (i);
        }
    }

    private static PlayerData _instance;
    /// <summary>
    /// A fresh default starts with gold 70000 and the tutorial on.
    /// </summary>
    public static PlayerData Instance {
        get  {
            if( _instance == null ) {
                LoadGameData();
                if (_instance == null)
                    _instance = new PlayerData ();
            }
            return _instance;
        }
    }

    public static void SaveGameData() {
        string jsonStr = JsonUtility.ToJson( _instance );
        _instance = CheckPlayerDataFormat( _instance );
        PlayerPrefs.SetString( "playerdata", jsonStr );
        // Also saves GlobalData, so both stores are written together.
        GlobalData.SaveGameData();
    }

    public static void LoadGameData() {
        string jsonStr = PlayerPrefs.GetString( "playerdata", null );
        if( jsonStr != null ) {
            PlayerData data = JsonUtility.FromJson<PlayerData>( jsonStr );
            if( data != null ) {
                data = CheckPlayerDataFormat( data );
                // Assigned before ChangeLevelDirect, which reads PlayerData.Instance. Without it,
                // that read would find _instance null and start loading again.
                _instance = data;
                LevelManager.Instance.ChangeLevelDirect( data.level );
            }
        }
        // Runs whether or not player data was found.
        GlobalData.LoadGameData();
    }

    /// <summary>
    /// A game entry with an empty name is treated as no game and set to null. A null input returns
    /// null.
    /// </summary>
    public static PlayerData CheckPlayerDataFormat( PlayerData p ) {
        if( p == null ) {
            return null;
        }

        if( p.mGameInfo != null
            && string.IsNullOrEmpty( p.mGameInfo.mGameName ) ) {
            p.mGameInfo = null;
        }

        if( p.mSellInfo != null
            && string.IsNullOrEmpty( p.mSellInfo.mGameName ) ) {
            p.mSellInfo = null;
        }

        return p;
    }

    public static void ClearGameData() {
        PlayerPrefs.SetString( "playerdata", null );
    }

    /// <summary>
    /// Clears the cache, so the next Instance access loads from PlayerPrefs again.
    /// </summary>
    public void Destroy() {
        _instance = null;
    }
}

/*
 * Advances the in-game calendar. FixedUpdate adds up elapsed time and adds one day every Rate
 * seconds. A week has 4 days, a month 4 weeks and a year 12 months. After each day it runs
 * GameLogic.DailyLogic and the registered callbacks. The static Pause stops the clock, and
 * SetPause also freezes the figures' animations. Start opens the login window at the start date or
 * while the tutorial is on.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {
    private static TimeManager _instance;

    //时间倍率
    public static float Rate = 1.5f;

    //时间计数
    public static float tickTime = 0;

    //是否暂停游戏时间
    private static bool _pause;

    //是否暂停游戏时间
    public static bool Pause {
        get {
            return _pause;
        }

    }

    //每日增加时间的时候运行的委托
    public System.Action dayTickAction;

    /// <summary>
    /// Lazily finds a TimeManager or adds one to the "DontDestryContainer" object.
    /// </summary>
    public static TimeManager Instance {
        get {
            if( _instance == null )
                _instance = GameObject.FindObjectOfType( typeof( TimeManager ) ) as TimeManager;

            if( _instance == null ) {
                string objName = "DontDestryContainer";
                GameObject obj = GameObject.Find( objName );
                if( obj == null ) {
                    obj = new GameObject( objName );
                }
                _instance = obj.AddComponent<TimeManager>();
            }
            return _instance;
        }
    }

    void Awake() {
        // The static counters would survive a scene reload, so each new component resets them.
        tickTime = 0;
        _pause = false;
    }

    /// <summary>
    /// Needs PlayerController.Instance to be set.
    /// </summary>
    public static void SetPause( bool pause ) {
        _pause = pause;
        if( pause ) {
            PlayerController.Instance.PauseAnimation();
        } else {
            PlayerController.Instance.ResumeAnimation();
        }
    }

    //添加跳动到第二天的委托
    public static void RegsterDayTickAction( System.Action action ) {
        // Goes through Instance, which may create the component.
        Instance.dayTickAction += action;
    }
    //删除跳动到第二天的委托
    public static void UnRegsterDayTickAction( System.Action action ) {
        Instance.dayTickAction -= action;
    }
    // Use this for initialization
    void Start() {
        if( ( PlayerData.Instance.timeYear == 1
            && PlayerData.Instance.timeMonth == 1
            && PlayerData.Instance.timeWeak == 1
            && PlayerData.Instance.timeDay == 1 )
            || PlayerData.Instance.isTutorial ) {
            TinyFrameWork.UIManager.GetInstance().ShowWindow( TinyFrameWork.WindowID.WindowID_Login );
        }
    }

    void FixedUpdate() {
        if( Pause ) {
            return;
        }

        tickTime += Time.deltaTime;
        // Subtracting Rate keeps the remainder: with Rate 1.5 and a total of 1.52, one day is
        // added and 0.02 carries over. At most one day is added per FixedUpdate.
        if( tickTime >= Rate ) {
            AddOneDay();
            tickTime -= Rate;
        }
    }

    void AddOneDay() {
        // Trace: day 4, week 4, month 12 rolls over to day 1, week 1, month 1 of the next year,
        // and salaries are charged.
        if( PlayerData.Instance.timeDay >= 4 ) {
            PlayerData.Instance.timeDay = 1;
            if( PlayerData.Instance.timeWeak >= 4 ) {
                PlayerData.Instance.timeWeak = 1;
                if( PlayerData.Instance.timeMonth >= 12 ) {
                    PlayerData.Instance.timeMonth = 1;
                    PlayerData.Instance.timeYear++;
                } else {
                    PlayerData.Instance.timeMonth++;
                }
                //扣除月工资
                long cost = 0;
                // At every change of month, December into January included, the cost is the sum
                // of all hired staff salaries. For example, 3000 and 5000 deduct 8000. With no
                // staff nothing is charged.
                for( int i = 0; i < PlayerData.Instance.mStaffs.Count; i++ ) {
                    cost += PlayerData.Instance.mStaffs[i].salary;
                }
                if( cost > 0 ) {
                    GameLogic.Instance.AddGold( -cost, TableManager.GetString( "monthcost" ) );
                }
            } else {
                PlayerData.Instance.timeWeak++;
            }

        } else {
            PlayerData.Instance.timeDay++;
        }
        // Runs every day after the date is updated, month rollovers included.
        GameLogic.Instance.DailyLogic();
        if( dayTickAction != null ) dayTickAction();


    }
}

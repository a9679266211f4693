/*
 * Runs the game's scripts in the scenes that Program.Load builds, moving time only through
 * Engine.Frame at the fixed 0.02 s step. Each test checks PlayerData fields, the objects
 * GameObject.Find returns and the NGUI stub labels and buttons. Find skips inactive objects, so a
 * null result means a window or office that is either hidden or gone. Each test calls NewGame
 * first, and that call sets the culture, clears the save and loads a scene.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The tests share the singletons, the loaded scene and PlayerPrefs.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test runs the game's own code in the scenes that example/ builds, one frame at a time.
/// </summary>
public class GameTests {

    /// <summary>A new save, English texts, and scene index loaded with no frame run yet.</summary>
    static PlayerData NewGame( int scene ) {
        // systemLanguage reads CurrentUICulture on each access, so en-US gives English texts until
        // a test switches the culture.
        CultureInfo.CurrentUICulture = new CultureInfo( "en-US" );
        // The save is cleared before the instance is dropped; the last steps of
        // ASavedGameLoadsBackAndClearedDataDoesNot expect this order to give a fresh PlayerData
        // with 70000 gold.
        PlayerData.ClearGameData();
        PlayerData.Instance.Destroy();
        // Loading runs every Awake at once, but Start waits for the first Engine.Frame, so a test
        // can change data before the scripts start.
        Program.Load( scene );
        return PlayerData.Instance;
    }

    static void Run( float seconds ) {
        // The frame count is seconds / 0.02, rounded. Run(1.6f) is 80 frames and Run(0.02f) is one
        // frame, which is the frame where pending Start methods run.
        for( int i = 0; i < Math.Round( seconds / Time.deltaTime ); i++ ) {
            Engine.Frame();
        }
    }

    static string Date( PlayerData data ) {
        return data.timeYear + "/" + data.timeMonth + "/" + data.timeWeak + "/" + data.timeDay;
    }

    static bool State( Animator animator, string name ) {
        return animator.GetCurrentAnimatorStateInfo( 0 ).IsName( name );
    }

    [Fact]
    public void ClockMovesTheDateChargesSalariesAndPauses() {
        PlayerData data = NewGame( 0 );
        // Each of the five runs before the pause moves the date by exactly one day, so ticks is 5
        // at the check.
        int ticks = 0;
        TimeManager.RegsterDayTickAction( () => ticks++ );
        Run( 1.6f );
        Assert.Equal( "1/1/1/2", Date( data ) );
        // Day 4 is the last day of a week. One more day gives week 2, day 1; week 4 day 4 rolls
        // into the next month, and month 12 rolls into the next year.
        data.timeDay = 4;
        Run( 1.5f );
        Assert.Equal( "1/1/2/1", Date( data ) );
        data.timeWeak = 4;
        data.timeDay = 4;
        Run( 1.5f );
        Assert.Equal( "1/2/1/1", Date( data ) );
        Assert.Equal( 70000, data.gold );

        // Salaries of 3000 + 5000 are expected at each month change: 70000 - 8000 = 62000, and
        // 54000 after the year change.
        data.mStaffs.Add( new Staff { salary = 3000 } );
        data.mStaffs.Add( new Staff { salary = 5000, index = 1 } );
        data.timeWeak = 4;
        data.timeDay = 4;
        Run( 1.5f );
        Assert.Equal( "1/3/1/1", Date( data ) );
        Assert.Equal( 62000, data.gold );
        data.timeMonth = 12;
        data.timeWeak = 4;
        data.timeDay = 4;
        Run( 1.5f );
        Assert.Equal( "2/1/1/1", Date( data ) );
        Assert.Equal( 54000, data.gold );
        Assert.Equal( 5, ticks );

        Animator main = GameObject.Find( "player" ).GetComponent<Animator>();
        // While paused, 150 frames pass with no new day and the main figure's Animator speed is 0.
        // Unpausing restores speed 1, and the next day arrives.
        TimeManager.SetPause( true );
        Run( 3f );
        Assert.Equal( "2/1/1/1", Date( data ) );
        Assert.Equal( 0, main.speed );
        TimeManager.SetPause( false );
        Run( 1.5f );
        Assert.Equal( "2/1/1/2", Date( data ) );
        Assert.Equal( 1, main.speed );

        // A container object without the clock gets one.
        Program.Load( 1 );
        // Scene 1 has no clock, and registering a tick is expected to put a TimeManager on this
        // new container, which is found by name.
        GameObject container = new GameObject( "DontDestryContainer" );
        TimeManager.RegsterDayTickAction( () => ticks++ );
        Assert.Equal( container, TimeManager.Instance.gameObject );
    }

    [Fact]
    public void StartingShowsTheLoginOnANewSaveOrInTheTutorial() {
        NewGame( 0 );
        Run( 0.02f );
        Assert.Equal( "OK", TableManager.GetString( "ok" ) );
        // The login is expected on day 1, or on a later day only while the tutorial is on.
        Assert.True( LoginShown( 1, false ) );
        Assert.True( LoginShown( 2, true ) );
        Assert.False( LoginShown( 2, false ) );
    }

    /// <summary>Starts the main scene from a save of that day and tutorial state.</summary>
    static bool LoginShown( int day, bool tutorial ) {
        PlayerData.Instance.timeDay = day;
        PlayerData.Instance.isTutorial = tutorial;
        PlayerData.SaveGameData();
        PlayerData.Instance.Destroy();
        // The save is written before the instance is dropped, so the rebuilt scene reads that save
        // back. One frame then runs the Start methods that decide whether to show the login.
        Program.Load( 0 );
        Run( 0.02f );
        return GameObject.Find( "WindowID_Login" ) != null;
    }

    [Fact]
    public void ASavedGameLoadsBackAndClearedDataDoesNot() {
        PlayerData data = NewGame( 0 );
        data.timeYear = 3;
        data.gold = 123;
        data.level = 2;
        data.mStaffs.Add( new Staff { name = "Ann", index = 1 } );
        data.mGameInfo = new GameInfo();
        data.mSellInfo = new GameInfo { mGameName = "Pong" };
        PlayerData.SaveGameData();
        data.Destroy();
        Program.Load( 0 );

        PlayerData loaded = PlayerData.Instance;
        Assert.Equal( "3/1/1/1", Date( loaded ) );
        Assert.Equal( 123, loaded.gold );
        Assert.Equal( "Ann", loaded.mStaffs[0].name );
        Assert.Null( loaded.mGameInfo );
        Assert.Equal( "Pong", loaded.mSellInfo.mGameName );
        Assert.Equal( 2, loaded.level );
        // The saved level 2 is expected to be the one active office, so level0 is hidden.
        Assert.NotNull( GameObject.Find( "level2" ) );
        Assert.Null( GameObject.Find( "level0" ) );

        PlayerData.ClearGameData();
        loaded.Destroy();
        Assert.Equal( 70000, PlayerData.Instance.gold );
    }

    [Fact]
    public void TextsFollowTheSystemLanguage() {
        NewGame( 0 );
        Assert.Equal( "New office", TableManager.GetString( "newoffice" ) );
        CultureInfo.CurrentUICulture = new CultureInfo( "zh-CN" );
        // The culture changes after the tables are loaded, yet the text follows it; a key missing
        // from the table gives null.
        Assert.Equal( "新办公室", TableManager.GetString( "newoffice" ) );
        Assert.Null( TableManager.GetString( "nokey" ) );
    }

    [Fact]
    public void MovingOfficeFadesWelcomesAndHints() {
        PlayerData data = NewGame( 0 );
        data.mStaffs.Add( new Staff { index = 1 } );
        // level0 is expected to stay shown for 0.9 s and be hidden by 1.1 s. At that point
        // level1's TweenAlpha is about halfway, between 0.5 and 0.6.
        LevelManager.Instance.ChangeLevelAnim( 1 );
        GameObject office = GameObject.Find( "level1" );
        Run( 0.9f );
        Assert.NotNull( GameObject.Find( "level0" ) );
        Run( 0.2f );
        Assert.Null( GameObject.Find( "level0" ) );
        Assert.InRange( office.GetComponent<TweenAlpha>().value, 0.5f, 0.6f );
        // By 2.1 s the fade has reached 1, and staff index 1 stands at its level-1 desk.
        Run( 1f );
        Assert.Equal( 1, office.GetComponent<TweenAlpha>().value );
        GameObject staff = PlayerController.Instance.mStaffs[1];
        Assert.True( staff.activeSelf );
        Assert.Equal( new Vector3( -2.21f, 0.92f, 1 ), staff.transform.localPosition );
        Assert.Null( GameObject.Find( "WindowID_MessageBox" ) );

        // The welcome box comes about a second after the fade. The "btn" click goes through the
        // UIEventListener that ShowMessageBox added; the first click shows the hint, and the
        // second closes the box.
        Run( 1f );
        GameObject box = GameObject.Find( "WindowID_MessageBox" );
        UILabel msg = box.transform.Find( "msg" ).GetComponent<UILabel>();
        UIEventListener button = box.transform.Find( "btn" ).GetComponent<UIEventListener>();
        Assert.Equal( "Welcome to your new office!", msg.text );
        button.OnClick();
        Assert.Equal( "You can hire more staff now.", msg.text );
        button.OnClick();
        Assert.False( box.activeSelf );

        // Moving again to the office already shown is expected to bring back no box.
        LevelManager.Instance.ChangeLevelAnim( 1 );
        Run( 3.1f );
        Assert.False( box.activeSelf );
        Assert.True( office.activeSelf );

        // An office object without its manager gets one.
        Program.Load( 1 );
        // The children match the ones MainScene builds, and Instance is expected to attach a
        // LevelManager to this object.
        GameObject offices = new GameObject( "level" );
        foreach( string name in new[] { "level0", "level1", "level2", "level3", "name" } ) {
            new GameObject( name ).transform.SetParent( offices.transform );
        }
        Assert.Equal( offices, LevelManager.Instance.gameObject );
    }

    [Fact]
    public void StaffStandAtTheirDesksInEachOffice() {
        PlayerData data = NewGame( 0 );
        data.mStaffs.Add( new Staff { index = 3 } );
        GameObject staff = PlayerController.Instance.mStaffs[3];
        Transform level = GameObject.Find( "level" ).transform;
        // Staff index 3 has a desk in each office: (-1.17, 1.72, 1) with marker pos3 in level 2,
        // and (-3.37, 1.59, 1) in level 3.
        LevelManager.Instance.ChangeLevelDirect( 2 );
        Assert.Equal( new Vector3( -1.17f, 1.72f, 1 ), staff.transform.localPosition );
        Assert.True( level.Find( "level2/pos3" ).gameObject.activeSelf );
        LevelManager.Instance.ChangeLevelDirect( 3 );
        Assert.Equal( new Vector3( -3.37f, 1.59f, 1 ), staff.transform.localPosition );
        Assert.True( level.Find( "level3/pos3" ).gameObject.activeSelf );

        // Firing hides the figure and its marker. The next level change shows the figure again
        // while data.mStaffs still holds index 3, and hides it once the list is cleared.
        PlayerController.Instance.FireStaffPosition( 3 );
        Assert.False( staff.activeSelf );
        Assert.False( level.Find( "level3/pos3" ).gameObject.activeSelf );
        LevelManager.Instance.ChangeLevelDirect( 1 );
        Assert.True( staff.activeSelf );
        data.mStaffs.Clear();
        LevelManager.Instance.ChangeLevelDirect( 2 );
        Assert.False( staff.activeSelf );
    }

    [Fact]
    public void AnimationsAreTriggeredOnlyWhereTheStateDiffers() {
        PlayerData data = NewGame( 0 );
        data.mStaffs.Add( new Staff { index = 0 } );
        LevelManager.Instance.ChangeLevelDirect( 1 );
        PlayerController players = PlayerController.Instance;
        Animator main = GameObject.Find( "player" ).GetComponent<Animator>();
        Animator staff = players.mStaffs[0].GetComponent<Animator>();
        // Idle figures are expected to switch to type, while think and note are kept.
        players.CheckAndSetToTypeAnimation();
        Assert.True( State( main, "type" ) && State( staff, "type" ) );

        main.SetTrigger( "think" );
        staff.SetTrigger( "note" );
        players.CheckAndSetToTypeAnimation();
        Assert.True( State( main, "think" ) && State( staff, "note" ) );
        // A staff figure already in the state is left alone, not moved to a random one.
        for( int i = 0; i < 20; i++ ) {
            players.StartAnimation( "note" );
            Assert.True( State( main, "note" ) && State( staff, "note" ) );
        }
        players.StartAnimation( "idle" );
        Assert.True( State( main, "idle" ) && State( staff, "idle" ) );
    }

    [Fact]
    public void AdRewardGrantsGoldOrBubblesByType() {
        PlayerData data = NewGame( 0 );
        LevelManager.Instance.ChangeLevelDirect( 3 );
        AdReward ad = GameObject.Find( "AdReward" ).GetComponent<AdReward>();
        // With the office at level 3, type 1 adds 100000 gold and resets the type to 0.
        GameLogic.Instance.mRewardType = 1;
        ad.Reward();
        Assert.Equal( 170000, data.gold );
        Assert.Equal( 0, GameLogic.Instance.mRewardType );

        GameLogic.Instance.mRewardType = 2;
        // With no staff hired, all 30 bubbles are expected at the main player's position.
        ad.Reward();
        int bubbles = 0;
        foreach( Transform bubble in UIMainMenu.Instance.transform ) {
            Assert.Equal( "bubble3", bubble.gameObject.name );
            Assert.Equal( PlayerController.Instance.GetMainPlayerPosition(), bubble.position );
            bubbles++;
        }
        Assert.Equal( 30, bubbles );
        Assert.Equal( 0, GameLogic.Instance.mRewardType );

        GameLogic.Instance.mRewardType = 5;
        ad.Reward();
        Assert.Equal( 170000, data.gold );
        Assert.Equal( 5, GameLogic.Instance.mRewardType );
    }

    [Fact]
    public void SoundsArePlayedAndLoadedOnce() {
        NewGame( 0 );
        string clip = Path.Combine( AppContext.BaseDirectory, "Resources", "Sound", "click.wav" );
        string moved = Path.Combine( AppContext.BaseDirectory, "click.wav" );
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Debug.Log writes to the console, so each played sound becomes one captured line.
        Console.SetOut( log );
        try {
            SoundManager.Instance.PlaySound( "click" );
            // After the file is moved away, the second play still logs, so the clip must be kept
            // after its first load. A name with no file logs nothing.
            File.Move( clip, moved );
            SoundManager.Instance.PlaySound( "click" );
            SoundManager.Instance.PlaySound( "missing" );
        } finally {
            Console.SetOut( console );
            // The console and the clip file are restored even when a play throws, so later tests
            // and runs still work.
            if( File.Exists( moved ) ) File.Move( moved, clip );
        }
        Assert.Equal( new[] { "sound: click", "sound: click" }, log.ToString().Split( '\n', StringSplitOptions.RemoveEmptyEntries ) );
    }

    [Fact]
    public void LoadingScreenFadesInWithTheLoadThenStartsTheGame() {
        // The load takes four frames at 0.25 progress each. The loop checks that the alpha never
        // falls until LoadScene destroys RestartGame.
        NewGame( 1 );
        SpriteRenderer sprite = GameObject.Find( "level1" ).GetComponent<SpriteRenderer>();
        float alpha = 0.3f;
        for( int i = 0; i < 50 && GameObject.Find( "RestartGame" ) != null; i++ ) {
            Run( 0.02f );
            Assert.InRange( sprite.color.a, alpha, 1 );
            alpha = sprite.color.a;
        }
        Assert.True( alpha > 0.3f );
        Assert.Null( GameObject.Find( "RestartGame" ) );
        // The main scene was built inside the last frame, so its Start methods run in this frame.
        Run( 0.02f );
        Assert.NotNull( GameObject.Find( "WindowID_Login" ) );
    }
}

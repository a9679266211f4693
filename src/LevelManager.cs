/*
 * Switches the scene between four level objects under this object, either with alpha fades or at
 * once, and keeps the player data, the player controller and a name label in step with the chosen
 * level. Awake finds the level children and the label, and gives each level a show tween and a
 * hide tween. ChangeLevelAnim reads the stored level before overwriting it, so it can fade the old
 * level out while the new one fades in. ChangeLevelAnim and ChangeLevelDirect end the same way:
 * store the level, place the main player, refresh the staff, then pose the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TinyFrameWork;

public class LevelManager : MonoBehaviour {

    /// <summary>
    /// Cached instance, filled lazily by Instance.
    /// </summary>
    private static LevelManager _instance;

    /// <summary>
    /// Looks up an existing component in the scene first. A new "level" object is created only when
    /// no object of that name exists yet; either way the object then gets the component.
    /// </summary>
    public static LevelManager Instance {
        get {
            if( _instance == null )
                _instance = FindObjectOfType( typeof( LevelManager ) ) as LevelManager;
            if( _instance == null ) {
                var OBJNAME = "level";
                GameObject obj = GameObject.Find( OBJNAME );
                if( obj == null ) {
                    obj = new GameObject( OBJNAME );
                }
                _instance = obj.AddComponent<LevelManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Label found in Awake and moved by SetLevelInfo for each level.
    /// </summary>
    GameObject mPlayerNameObj;

    /// <summary>
    /// Levels 0 to 3 map to children "level0" to "level3", and the array index is the level number.
    /// A level outside 0-3 therefore throws in ChangeLevelAnim.
    /// </summary>
    GameObject[] mGoLevels = new GameObject[4];

    /// <summary>
    /// Fade tweens per level, indexed the same way as mGoLevels.
    /// </summary>
    TweenAlpha[] mTweenAphaShow = new TweenAlpha[4];
    TweenAlpha[] mTweenAphaHide = new TweenAlpha[4];

    /// <summary>
    /// Each level gets two TweenAlpha components. The show tween goes from 0 to 1 over 2 s and the
    /// hide tween from 1 to 0 over 1 s. Both start disabled, so nothing fades until it is played.
    /// </summary>
    void Awake() {
        for( int i = 0; i < mGoLevels.Length; i++ ) {
            mGoLevels[i] = GameUtility.FindDeepChild( this.gameObject, "level" +i ).gameObject;
            TweenAlpha tweenShow = mGoLevels[i].AddComponent<TweenAlpha>();
            tweenShow.from = 0;
            tweenShow.to = 1;
            tweenShow.duration = 2f;
            mTweenAphaShow[i] = tweenShow;
            tweenShow.enabled = false;

            TweenAlpha tweenHide = mGoLevels[i].AddComponent<TweenAlpha>();
            tweenHide.from = 1;
            tweenHide.to = 0;
            tweenHide.duration = 1f;
            mTweenAphaHide[i] = tweenHide;
            tweenHide.enabled = false;
            // When the hide tween finishes, it deactivates its level object, so a hidden level
            // ends up inactive rather than only transparent.
            EventDelegate.Add( tweenHide.onFinished, delegate() {
                tweenHide.gameObject.SetActive( false );
            } );
        }

        mPlayerNameObj = GameUtility.FindDeepChild( this.gameObject, "name" ).gameObject;
    }

    public void ChangeLevelAnim( int newLevel ) {
        // Read before PlayerData.level is overwritten further down; reading it later would pick
        // the new level's hide tween instead of the old one.
        int curLevel = PlayerData.Instance.level;
        // Asking for the current level does nothing: no fade and no welcome message.
        if( curLevel == newLevel ) {
            return;
        }

        // A level hidden earlier was deactivated by its hide tween, so it has to be reactivated
        // first, or its tween would not run.
        if( !mGoLevels[newLevel].activeSelf )
            mGoLevels[newLevel].SetActive( true );
        TweenAlpha tweenShow = mTweenAphaShow[newLevel];
        // The reset makes a replayed tween start again from its from-value, alpha 0 for show, even
        // if it already ran once.
        tweenShow.ResetToBeginning();
        tweenShow.PlayForward();

        // The old level is activated as well if needed, so its hide tween can run and then
        // deactivate it through onFinished.
        if( !mGoLevels[curLevel].activeSelf )
            mGoLevels[curLevel].SetActive( true );
        TweenAlpha tweenHide = mTweenAphaHide[curLevel];
        tweenHide.ResetToBeginning();
        tweenHide.PlayForward();

        // Stored before RefreshStaffPosition, which reads PlayerData.Instance.level to place the
        // staff.
        PlayerData.Instance.level = newLevel;
        PlayerController.Instance.SetPositionAtLevel( newLevel );
        PlayerController.Instance.RefreshStaffPosition();

        SetLevelInfo( newLevel );

        StartCoroutine( ShowWelcomeMsg() );
    }

    /// <summary>
    /// Waits 3 seconds, then shows the first box. Its button callback closes it and opens a second
    /// box with the hint, so the two appear one after the other.
    /// </summary>
    IEnumerator ShowWelcomeMsg() {
        yield return new WaitForSeconds( 3 );
        UIManager.GetInstance().ShowMessageBox( TableManager.GetString( "newoffice" ), 
            TableManager.GetString( "welcomenewoffice" ), 
            TableManager.GetString( "ok" ), ( GameObject go ) => {
            UIManager.GetInstance().CloseMessageBox();
            UIManager.GetInstance().ShowMessageBox( TableManager.GetString( "newoffice" ),
            TableManager.GetString( "hirehint" ) );
        } );
    }

    /// <summary>
    /// Has no tweens: only the target level is left active. PlayerData.LoadGameData uses it to
    /// restore a saved level.
    /// </summary>
    public void ChangeLevelDirect( int newLevel ) {
        for( int i = 0; i < mGoLevels.Length; i++ ) {
            if( i == newLevel ) {
                mGoLevels[i].SetActive( true );
            } else {
                mGoLevels[i].SetActive( false );
            }
        }
        PlayerData.Instance.level = newLevel;
        PlayerController.Instance.SetPositionAtLevel( newLevel );
        PlayerController.Instance.RefreshStaffPosition();

        SetLevelInfo( newLevel );
    }

    /// <summary>
    /// Poses the name label for a level; levels 1 and 2 share one pose. Any other value leaves the
    /// label where it is. Angles are Euler degrees.
    /// </summary>
    void SetLevelInfo( int level ) {
        if( level == 0 ) {
            mPlayerNameObj.transform.localPosition = new Vector3( -2.48f, -1.7f, -0.44f );
            mPlayerNameObj.transform.localRotation = Quaternion.Euler( new Vector3( 39.47f, 7.5f, -33.89f ) );
        } else if( level == 1 
            || level == 2 ) {
            mPlayerNameObj.transform.localPosition = new Vector3( -3.37f, -1.53f, -0.33f );
            mPlayerNameObj.transform.localRotation = Quaternion.Euler( new Vector3( -24f, 49.8f, -26.4f ) );
        } else if( level == 3 ) {
            mPlayerNameObj.transform.localPosition = new Vector3( -5.27f, -2.8f, -0.44f );
            mPlayerNameObj.transform.localRotation = Quaternion.identity;
        }
    }
    
}

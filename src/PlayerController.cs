/*
 * Drives the main player figure and up to six staff figures: it sets Animator triggers, pauses
 * through animator speed and places the figures for each level. Awake finds the figures as
 * children "player" and "player0" to "player5". Which staff slots are shown comes from
 * PlayerData.mStaffs, where each Staff's index picks a slot. Instance is set in Awake and cleared
 * in OnDestroy, and LevelManager and TimeManager call in through it.
 */
using System.Collections.Generic;
using UnityEngine;
using TinyFrameWork;

public class PlayerController : MonoBehaviour {

    public static PlayerController Instance;

    Animator animator;

    GameObject mMainPlayer;
    /// <summary>
    /// Slots 0-5. Awake overwrites them, so any values assigned in the inspector are replaced.
    /// </summary>
    public GameObject[] mStaffs = new GameObject[6];

    /// <summary>
    /// Scene object named "level", which holds the per-level "posN" markers. It must exist when
    /// Awake runs.
    /// </summary>
    GameObject mLevelObj;

    /// <summary>
    /// Local x and y for each staff slot at levels 1 and 2. Rows exist only for slots 0-3.
    /// </summary>
    float[,] mLevel1Positon = new float[4, 2] { 
        {-0.41f, -0.52f },
        {-2.21f, 0.92f },
        {0.92f, 0.31f },
        {-1.17f, 1.72f }
    };

    /// <summary>
    /// Local x and y for each of the six slots at level 3.
    /// </summary>
    float[,] mLevel3Positon = new float[6, 2] { 
        {-4.69f, -2.03f },
        {-5.09f, 0.50f },
        {-2.68f, -0.8f},
        {-3.37f, 1.59f },
        {-0.76f, 0.39f },
        {-1.22f, 2.85f }
    };
    // Use this for initialization
    void Awake () {
        mLevelObj = GameObject.Find( "level" );
        mMainPlayer = GameUtility.FindDeepChild( this.gameObject, "player" ).gameObject;
        animator = mMainPlayer.GetComponent<Animator>();
        for( int i = 0; i < mStaffs.Length; i++ ) {
            mStaffs[i] = GameUtility.FindDeepChild( this.gameObject, "player" +i ).gameObject;
        }
        // Set only after every lookup above has succeeded.
        Instance = this;
    }

    void Start() {
        // Start runs after every Awake, so the staff are laid out for the level already loaded
        // into PlayerData.
        RefreshStaffPosition();
    }

    void OnDestroy() {
        Instance = null;
    }

    void Update() {
        
    }

    /// <summary>
    /// "idle" is handed to StopAnimation. Any other name sets the main player's trigger only when
    /// layer 0 is not already in that state, so repeated calls do not stack triggers.
    /// </summary>
    public void StartAnimation( string name ) {
        if( name == "idle" ) {
            StopAnimation();
            return;
        }

        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo( 0 );
        if( !info.IsName( name ) ) {
            animator.SetTrigger( name );
        }

        // Only active staff are animated. "type" is copied as is; any other name picks at random.
        // Random.Range(0, 6) yields 0-5: 1 gives think, 2 gives note, and the other four values
        // give type.
        for( int i = 0; i < mStaffs.Length; i++ ) {
            if( mStaffs[i] != null && mStaffs[i].activeSelf ) {
                Animator animatorStaff = mStaffs[i].GetComponent<Animator>();
                AnimatorStateInfo infoStaff = animatorStaff.GetCurrentAnimatorStateInfo( 0 );
                if( !infoStaff.IsName( name ) ) {
                    if( name == "type" ) {
                        animatorStaff.SetTrigger( name );
                    } else {
                        int rand = Random.Range( 0, 6 );
                        if( rand == 1 ) {
                            animatorStaff.SetTrigger( "think" );
                        } else if( rand == 2 ) {
                            animatorStaff.SetTrigger( "note" );
                        } else {
                            animatorStaff.SetTrigger( "type" );
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The main player always gets the idle trigger, while staff get it only when they are not
    /// already idle.
    /// </summary>
    public void StopAnimation() {
        animator.SetTrigger( "idle" );
        for( int i = 0; i < mStaffs.Length; i++ ) {
            if( mStaffs[i] != null && mStaffs[i].activeSelf ) {
                Animator animatorStaff = mStaffs[i].GetComponent<Animator>();
                AnimatorStateInfo infoStaff = animatorStaff.GetCurrentAnimatorStateInfo( 0 );
                if( !infoStaff.IsName( "idle" ) ) {
                    animatorStaff.SetTrigger( "idle" );
                }
            }
        }
    }

    /// <summary>
    /// Freezes only active staff. ResumeAnimation restores speed 1 on every non-null staff, active
    /// or not.
    /// </summary>
    public void PauseAnimation() {
        animator.speed = 0;
        for( int i = 0; i < mStaffs.Length; i++ ) {
            if( mStaffs[i] != null && mStaffs[i].activeSelf ) {
                Animator animatorStaff = mStaffs[i].GetComponent<Animator>();
                animatorStaff.speed = 0;
            }
        }
    }

    public void ResumeAnimation() {
        animator.speed = 1;
        for( int i = 0; i < mStaffs.Length; i++ ) {
            if( mStaffs[i] != null ) {
                Animator animatorStaff = mStaffs[i].GetComponent<Animator>();
                animatorStaff.speed = 1;
            }
        }
    }

    /// <summary>
    /// Picks evenly among hired staff and the main player. Range(0, cnt + 1) yields 0 to cnt, and
    /// cnt means the main player. With two staff each choice has 1/3; with none the main player is
    /// always returned.
    /// </summary>
    public Vector3 GetRandomPlayerPosition() {
        int cnt = PlayerData.Instance.mStaffs.Count;
        int rand = Random.Range( 0, cnt + 1 );
        if( rand == cnt ) {
            return mMainPlayer.transform.position;
        } else {
            return GetStaffPosition( PlayerData.Instance.mStaffs[rand].index );
        }
    }

    public Vector3 GetMainPlayerPosition() {
        return mMainPlayer.transform.position;
    }

    /// <summary>
    /// World position of a slot. An index past the array or an empty slot gives Vector3.zero.
    /// </summary>
    public Vector3 GetStaffPosition( int index ) {
        if( index < mStaffs.Length && mStaffs[index] != null ) {
            return mStaffs[index].transform.position;
        } else {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Nudges only animators sitting in idle over to type; any other state is left alone.
    /// </summary>
    public void CheckAndSetToTypeAnimation() {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo( 0 );
        if( info.IsName( "idle" ) ) {
            animator.SetTrigger( "type" );
        }

        for( int i = 0; i < mStaffs.Length; i++ ) {
            if( mStaffs[i] != null && mStaffs[i].activeSelf ) {
                Animator animatorStaff = mStaffs[i].GetComponent<Animator>();
                AnimatorStateInfo infoStaff = animatorStaff.GetCurrentAnimatorStateInfo( 0 );
                if( infoStaff.IsName( "idle" ) ) {
                    animatorStaff.SetTrigger( "type" );
                }
            }
        }
    }

    /// <summary>
    /// Local position per level; values outside 0-3 leave the player where it is.
    /// </summary>
    public void SetPositionAtLevel( int level ) {
        if( level == 0 ) {
            mMainPlayer.transform.localPosition = new Vector3( -1.27f, 1.14f, 0 );
        } else if( level == 1 ) {
            mMainPlayer.transform.localPosition = new Vector3( 2.29f, -1.76f, 0 );
        } else if( level == 2 ) {
            mMainPlayer.transform.localPosition = new Vector3( 2.29f, -1.58f, 0 );
        } else if( level == 3 ) {
            mMainPlayer.transform.localPosition = new Vector3( 2.98f, -1.07f, 0 );
        }
    }

    /// <summary>
    /// At level 0 the staff are left untouched. Otherwise all six slots are hidden first. Then each
    /// hired staff's slot and its marker are shown, and the slot is placed from the table for the
    /// level; level 2 uses the level 1 table.
    /// </summary>
    public void RefreshStaffPosition() {
        int level = PlayerData.Instance.level;
        if( level == 0 ) {
            return;
        }

        List<Staff> staffs = PlayerData.Instance.mStaffs;
        for( int i = 0; i < mStaffs.Length; i++ ) {
            mStaffs[i].SetActive( false );
        }

        for( int i = 0; i < staffs.Count; i++ ) {
            int index = staffs[i].index;
            mStaffs[index].SetActive( true );
            // For example, level 3 with index 4 looks up "level3/pos4".
            GameObject posObj = GameUtility.FindDeepChild( mLevelObj, "level" + level + "/pos" + index ).gameObject;
            posObj.SetActive( true );
            if( level == 1 
                || level == 2 ) {
                mStaffs[index].transform.localPosition = new Vector3( mLevel1Positon[index, 0], mLevel1Positon[index, 1], 1 );
            } else if( level == 3 ) {
                mStaffs[index].transform.localPosition = new Vector3( mLevel3Positon[index, 0], mLevel3Positon[index, 1], 1 );
            }
        }
    }

    /// <summary>
    /// Hides a slot and its marker in the current level. It does not remove the staff from
    /// PlayerData.mStaffs.
    /// </summary>
    public void FireStaffPosition( int index ) {
        int level = PlayerData.Instance.level;
        mStaffs[index].SetActive( false );
        GameObject posObj = GameUtility.FindDeepChild( mLevelObj, "level" + level + "/pos" + index ).gameObject;
        posObj.SetActive( false );
    }
}

/*
 * Plays clips from Resources/Sound as one-shots on this object's AudioSource and caches each
 * loaded clip by path.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    AudioSource mAudioSource;

    Hashtable mSoundPool = new Hashtable();

    public void Awake() {
        mAudioSource = GetComponent<AudioSource>();
        Instance = this;
    }

    /// <summary>
    /// A clip that cannot be loaded is skipped silently and not cached, so later calls try to load
    /// it again.
    /// </summary>
    public void PlaySound( string path ) {
        if( mSoundPool.ContainsKey( path ) ) {
            AudioClip clip = (AudioClip)mSoundPool[path];
            mAudioSource.PlayOneShot( clip );
        } else {
            AudioClip clip = Resources.Load( "Sound/" + path, typeof( AudioClip ) ) as AudioClip;
            if( clip != null ) {
                mSoundPool.Add( path, clip );
                mAudioSource.PlayOneShot( clip );
            }
        }
    }

}

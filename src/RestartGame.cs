/*
 * Loads scene 0 asynchronously and shows progress by raising the alpha of the sprite named
 * "level1".
 */
using UnityEngine;
using System.Collections;

public class RestartGame : MonoBehaviour {

    SpriteRenderer sr;
    float time = 0.0f;
    float alpha = 0.3f;

    AsyncOperation asyn;
	void Start () {
        sr = GameObject.Find( "level1" ).GetComponent<SpriteRenderer>();
        StartCoroutine( LoadMainSence() );
	}

	IEnumerator LoadMainSence() {
        //异步读取场景。
        asyn = Application.LoadLevelAsync(0);
        yield return asyn;
    }

    void Update() {
        if( asyn != null ) {
            // Alpha never drops below 0.3: progress 0.1 gives 0.3, and 0.9 gives 0.9.
            sr.color = new Color( 1, 1, 1, Mathf.Max( asyn.progress, 0.3f ) );
        }
    }
}

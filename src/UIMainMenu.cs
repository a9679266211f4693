using UnityEngine;

/// <summary>
/// The main menu under UIRoot. Bubbles it makes are its children.
/// </summary>
public class UIMainMenu : MonoBehaviour {

    public static UIMainMenu Instance;

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Makes cnt objects "bubble" + type, each over a random hired staff or the main player.
    /// </summary>
    public void CreateBubble( int type, int cnt ) {
        for( int i = 0; i < cnt; i++ ) {
            GameObject bubble = new GameObject( "bubble" + type );
            bubble.transform.SetParent( transform );
            bubble.transform.position = PlayerController.Instance.GetRandomPlayerPosition();
        }
    }
}

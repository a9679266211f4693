using UnityEngine;

/// <summary>
/// Data kept beside PlayerData, persisted as JSON with JsonUtility under the PlayerPrefs key
/// "globaldata".
/// </summary>
[System.Serializable]
public class GlobalData {

    private static GlobalData _instance = new GlobalData();

    public static void SaveGameData() {
        PlayerPrefs.SetString( "globaldata", JsonUtility.ToJson( _instance ) );
    }

    public static void LoadGameData() {
        string jsonStr = PlayerPrefs.GetString( "globaldata", null );
        if( jsonStr != null ) {
            GlobalData data = JsonUtility.FromJson<GlobalData>( jsonStr );
            if( data != null ) {
                _instance = data;
            }
        }
    }
}

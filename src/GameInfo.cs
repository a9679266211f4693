using UnityEngine;
/// <summary>
/// A game the studio makes or sells. Saved inside PlayerData, so keep field names stable.
/// </summary>
[System.Serializable]
public class GameInfo
{
	public string mGameName;
}

using UnityEngine;
/// <summary>
/// One record of a developed function, saved inside PlayerData.
/// </summary>
[System.Serializable]
public class FunctionMsg
{
}

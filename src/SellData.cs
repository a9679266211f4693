/*
 * Serializable field bundle: sellcnt, sellGold and gold are long, fans and rank int.
 */
using UnityEngine;
[System.Serializable]
public class SellData
{
	public long sellcnt;
	public long sellGold;
	public int fans;
	public long gold;
	public int rank;
}

/*
 * Serializable staff record of integer stats and counters; only salary is stored as long.
 */
using UnityEngine;
[System.Serializable]
public class Staff
{
	public int id;
	public string name;
	public int level;
	public int design;
	public int skill;
	public int research;
	public int exp;
	public int speed;
	public long salary;
	public int loyal;
	public int index;
	public int trainCnt;
}

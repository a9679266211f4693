/*
 * Serializable record holding a company name and a long cash value.
 */
using UnityEngine;
[System.Serializable]
public class Company
{
	public string name;
	public long cash;
}

/*
 * Serializable record of a held count and a grade count; one constructor sets only the grade
 * count, and the parameterless one leaves both at zero.
 */
using UnityEngine;
using System;

[Serializable]
public class C_PowerUpItem
{
	public C_PowerUpItem(int gradeCount)
	{
		this.gradeCount = gradeCount;
	}
	public C_PowerUpItem()
	{
	}
	public int countItem;
	public int gradeCount;
}

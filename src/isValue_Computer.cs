/*
 * Turns a character number from 1 to 4 and its base stats into derived combat values, using a
 * fixed formula for each character; any other number returns 0. The stats page and the battle
 * player both call these methods, so changing a formula changes both of them.
 */
using UnityEngine;

public class isValue_Computer : MonoBehaviour
{

	public int isPlayerHP(int Player_Number, int DEF, int AGI, int LUK)
	{
		int Player_HP = 0;

		switch (Player_Number)
		{
			// CeilToInt rounds the fractional part up. For character 1 with DEF 3, AGI 1 and LUK
			// 1, the result is 35 + ceil(17) = 52.
			case 1: Player_HP = 35 + Mathf.CeilToInt(DEF * 4 + AGI * 2.5f + LUK * 2.5f); break;
			case 2: Player_HP = 65 + Mathf.CeilToInt(DEF * 6 + AGI * 3 + LUK * 3); break;
			case 3: Player_HP = 45 + Mathf.CeilToInt(DEF * 4 + AGI * 3 + LUK * 3); break;
			case 4: Player_HP = 50 + Mathf.CeilToInt(DEF + AGI + LUK); break;
		}

		return Player_HP;
	}
	public int isPlayerATK(int Player_Number, int ATK, int AGI, int LUK)
	{
		int Player_ATK = 0;

		switch (Player_Number)
		{
			case 1: Player_ATK = Mathf.CeilToInt(ATK * 2.2f + LUK * 1.8f + AGI); break;
			case 2: Player_ATK = Mathf.CeilToInt(ATK * 2f + LUK * 1.6f + AGI * 0.9f); break;
			case 3: Player_ATK = Mathf.CeilToInt(ATK * 1.7f + LUK * 1.4f + AGI * 1.6f); break;
			case 4: Player_ATK = Mathf.CeilToInt(ATK * 1.7f + LUK * 1.3f + AGI * 1.6f); break;
		}

		return Player_ATK;
	}
	public float isPlayerDEF(int Player_Number, int DEF, int LUK)
	{
		//※傷害減免
		float Player_DEF = 0;
		float Player_DEF2 = 0;

		switch (Player_Number)
		{
			case 1: Player_DEF2 = DEF * 0.5f + LUK * 0.3f; break;
			case 2: Player_DEF2 = DEF * 0.6f + LUK * 0.4f; break;
			case 3: Player_DEF2 = DEF * 0.5f + LUK * 0.3f; break;
			case 4: Player_DEF2 = DEF * 0.5f + LUK * 0.3f; break;
		}

		// A saturating curve: the result grows with DEF2 but always stays below 100. For character
		// 2 with DEF 10 and LUK 5, DEF2 is 8, so the result is 0.48 / 4.48 * 100 ≈ 10.7.
		Player_DEF = (Player_DEF2 * 0.06f) / (4 + (Player_DEF2 * 0.06f)) * 100;

		return Player_DEF;
	}
	public float isPlayerCRI(int Player_Number, int ATK, int LUK)
	{
		float Player_CRI = 0;
		switch (Player_Number)
		{
			case 1: Player_CRI = 1 + LUK * 0.3f + ATK * 0.1f; break;
			case 2: Player_CRI = 1 + LUK * 0.3f + ATK * 0.2f; break;
			case 3: Player_CRI = 1 + LUK * 0.3f + ATK * 0.15f; break;
			// Character 4 starts from a base of 10 instead of 1.
			case 4: Player_CRI = 10 + LUK * 0.3f + ATK * 0.1f; break;
		}

		return Player_CRI;
	}
	public int isPlayerSpeed(int Player_Number, int AGI)
	{
		int Player_AGI = 0;
		switch (Player_Number)
		{
			case 1: Player_AGI = 20 + Mathf.CeilToInt(AGI * 1.2f); break;
			case 2: Player_AGI = 27 + Mathf.CeilToInt(AGI * 1.3f); break;
			case 3: Player_AGI = 30 + Mathf.CeilToInt(AGI * 1.4f); break;
			case 4: Player_AGI = 35 + Mathf.CeilToInt(AGI * 1.3f); break;
		}

		return Player_AGI;
	}
}

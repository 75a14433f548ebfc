/*
 * Holds the player's progress and options in two static structs and moves them to and from Unity's
 * PlayerPrefs, each value under a key equal to its field name. LoadProFile fills both structs and
 * uses defaults for missing keys. SaveCurentPlayer stages the progress; SaveProFile stages the
 * options and writes everything to storage, so it belongs after the other.
 */
using UnityEngine;

/// <summary>
/// The saved profile and options, kept in PlayerPrefs under the names of their fields.
/// </summary>
public static class ProFile
{
	/// <summary>
	/// Renaming a field without its key string in both Load and Save orphans the stored value, and
	/// the load falls back to its default.
	/// </summary>
	public struct PlayerData
	{
		public int iCurentLevel;
		public int iCompliteLevel;
		public int iCurentLife;
		public int iScoress;
		public int iCoins;
		public int iGameFail;
		public int iGameWiner;
		public int iKeyRedemption;
		public int iDifficult;
		public int iUnlockLevel_01;
		public int iUnlockLevel_02;
		public int iUnlockLevel_03;
		public int iUnlockLevel_04;
		public int iUnlockLevel_05;
		public int iUnlockLevel_06;
		public int iUnlockLevel_07;
	}

	public struct ProFileData
	{
		public float OPTONS_Sensitivity;
	}

	/// <summary>
	/// Other classes update these fields directly between loads and saves.
	/// </summary>
	public static PlayerData str_PlayerData;
	public static ProFileData str_ProFileData;

	/// <summary>
	/// A new profile starts at level 0 with iLaunchLife lives, no coins and sensitivity 1.
	/// </summary>
	public static void LoadProFile(int iLaunchLife)
	{
		str_PlayerData.iCurentLevel = PlayerPrefs.GetInt("iCurentLevel", 0);
		str_PlayerData.iCompliteLevel = PlayerPrefs.GetInt("iCompliteLevel", 0);
		// iLaunchLife matters only while no iCurentLife key has been saved.
		str_PlayerData.iCurentLife = PlayerPrefs.GetInt("iCurentLife", iLaunchLife);
		str_PlayerData.iScoress = PlayerPrefs.GetInt("iScoress", 0);
		str_PlayerData.iCoins = PlayerPrefs.GetInt("iCoins", 0);
		str_PlayerData.iGameFail = PlayerPrefs.GetInt("iGameFail", 0);
		str_PlayerData.iGameWiner = PlayerPrefs.GetInt("iGameWiner", 0);
		str_PlayerData.iKeyRedemption = PlayerPrefs.GetInt("iKeyRedemption", 0);
		str_PlayerData.iDifficult = PlayerPrefs.GetInt("iDifficult", 0);
		str_PlayerData.iUnlockLevel_01 = PlayerPrefs.GetInt("iUnlockLevel_01", 0);
		str_PlayerData.iUnlockLevel_02 = PlayerPrefs.GetInt("iUnlockLevel_02", 0);
		str_PlayerData.iUnlockLevel_03 = PlayerPrefs.GetInt("iUnlockLevel_03", 0);
		str_PlayerData.iUnlockLevel_04 = PlayerPrefs.GetInt("iUnlockLevel_04", 0);
		str_PlayerData.iUnlockLevel_05 = PlayerPrefs.GetInt("iUnlockLevel_05", 0);
		str_PlayerData.iUnlockLevel_06 = PlayerPrefs.GetInt("iUnlockLevel_06", 0);
		str_PlayerData.iUnlockLevel_07 = PlayerPrefs.GetInt("iUnlockLevel_07", 0);
		str_ProFileData.OPTONS_Sensitivity = PlayerPrefs.GetFloat("OPTONS_Sensitivity", 1.0f);
	}

	public static void SaveCurentPlayer()
	{
		// These SetInt calls stay pending until PlayerPrefs.Save; NGUI_MenuResults calls
		// SaveProFile straight after this.
		PlayerPrefs.SetInt("iCurentLevel", str_PlayerData.iCurentLevel);
		PlayerPrefs.SetInt("iCompliteLevel", str_PlayerData.iCompliteLevel);
		PlayerPrefs.SetInt("iCurentLife", str_PlayerData.iCurentLife);
		PlayerPrefs.SetInt("iScoress", str_PlayerData.iScoress);
		PlayerPrefs.SetInt("iCoins", str_PlayerData.iCoins);
		PlayerPrefs.SetInt("iGameFail", str_PlayerData.iGameFail);
		PlayerPrefs.SetInt("iGameWiner", str_PlayerData.iGameWiner);
		PlayerPrefs.SetInt("iKeyRedemption", str_PlayerData.iKeyRedemption);
		PlayerPrefs.SetInt("iDifficult", str_PlayerData.iDifficult);
		PlayerPrefs.SetInt("iUnlockLevel_01", str_PlayerData.iUnlockLevel_01);
		PlayerPrefs.SetInt("iUnlockLevel_02", str_PlayerData.iUnlockLevel_02);
		PlayerPrefs.SetInt("iUnlockLevel_03", str_PlayerData.iUnlockLevel_03);
		PlayerPrefs.SetInt("iUnlockLevel_04", str_PlayerData.iUnlockLevel_04);
		PlayerPrefs.SetInt("iUnlockLevel_05", str_PlayerData.iUnlockLevel_05);
		PlayerPrefs.SetInt("iUnlockLevel_06", str_PlayerData.iUnlockLevel_06);
		PlayerPrefs.SetInt("iUnlockLevel_07", str_PlayerData.iUnlockLevel_07);
	}

	public static void SaveProFile()
	{
		PlayerPrefs.SetFloat("OPTONS_Sensitivity", str_ProFileData.OPTONS_Sensitivity);
		// Save writes every changed preference, including the progress staged by SaveCurentPlayer.
		PlayerPrefs.Save();
	}
}

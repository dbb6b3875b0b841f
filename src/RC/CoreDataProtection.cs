/*
 * Guards PlayerPrefs entries against edits by storing, beside each protected entry, an int hash
 * under a second key. Both the hash and that key are built from the entry name, its data string
 * and CoreDataSync.service_DeviceID, passed through CryptUtils.CryptDecriptString with
 * DEFAULT_XOR_KEY. Writers call WriteCheckData after saving, and readers call CheckData with the
 * same name and the same data string to compare. Checking is switched on by the ExtVer and
 * GameName prefs, which checkData sets after every check, so later checks find them enabled unless
 * something else changes them.
 */
using System;
using RC.Crypt;
using RC.UI;
using UnityEngine;

namespace RC
{
	public class CoreDataProtection
	{
		private static readonly ulong DEFAULT_XOR_KEY = 3735928287ul;
		private static readonly int MIN_EXT_VERSION = 120200;
		private static readonly string PROTECTION_NAME = "RoverCraft";

		/// <summary>
		/// Wraps checkData only to log the result: a pass is logged only when the debug flag is on,
		/// while a failure always logs an error.
		/// </summary>
		public static bool CheckData(string prefsLineName, string data)
		{
			bool status = checkData(prefsLineName, data);
			if (status)
			{
				if (SplashDevMenu.isLogDebugInfo)
					Debug.Log("CoreDataProtection.CheckData : StartProtection status: "+ status);
			}
			else
			{
				Debug.LogError("CoreDataProtection.CheckData : StartProtection status: " + status);
			}
			return status;
		}

		public static void WriteCheckData(string prefsLineName, string data)
		{
			writeCheckData(prefsLineName, data);
		}

		public static int CalculateHash(string prefsLineName, string data)
		{
			return calculateHash(prefsLineName, data);
		}

		private static bool checkData(string prefsLineName, string data)
		{
			bool status = false;

			// When protection is off, every check passes without reading any hash.
			if (checkExternalProtectionEnable())
			{
				status = checkIntegrityOfSave(prefsLineName, data);
				if (status == false)
					if (SplashDevMenu.isLogDebugInfo)
						Debug.Log("CoreDataProtection.checkData : startProtection start ClearSyncData");
			}
			else
			{
				if (SplashDevMenu.isLogDebugInfo)
					Debug.Log("CoreDataProtection.checkData : startProtection protection disable in current version");

				status = true;
			}
			// These are written after the check, whatever its result. 140000 lies inside the
			// accepted range and GameName then equals PROTECTION_NAME, so the next
			// checkExternalProtectionEnable returns true.
			PlayerPrefs.SetInt("ExtVer", 140000);
			PlayerPrefs.SetString("GameName", PROTECTION_NAME);

			return status;
		}

		private static void writeCheckData(string prefsLineName, string data)
		{
			if (SplashDevMenu.isLogDebugInfo)
				Debug.Log("CoreDataProtection.writeCheckData : CoreDataProtection.writeCheckData");

			// The hash is stored under the key from generatePrefsName, the same key
			// checkIntegrityOfSave reads.
			int CryptHash = calculateHash(prefsLineName, data);
			string prefsName = generatePrefsName(prefsLineName);
			PlayerPrefs.SetInt(prefsName, CryptHash);
		}

		private static bool checkExternalProtectionEnable()
		{
			int extAppVersion = PlayerPrefs.GetInt("ExtVer", 0);
			string gameName = PlayerPrefs.GetString("GameName", String.Empty);
			// Protection is off only when ExtVer is outside 120200..140000 and GameName is also
			// empty. For example, ExtVer 0 with any non-empty GameName still enables it.
			if (extAppVersion < MIN_EXT_VERSION || extAppVersion > 140000)
			{
				if (gameName.Equals(String.Empty))
				{
					if (SplashDevMenu.isLogDebugInfo)
						Debug.Log("CoreDataProtection.checkExternalProtectionEnable : disable (" + MIN_EXT_VERSION + " <= " + extAppVersion + " <= " + 140000 + ")");
					return false;
				}
			}
			if (SplashDevMenu.isLogDebugInfo)
				Debug.Log("CoreDataProtection.checkExternalProtectionEnable : enable ("+ MIN_EXT_VERSION + " <= " + extAppVersion + " <= "+ 140000 + ")");

			return true;
		}

		private static bool checkIntegrityOfSave(string prefsLineName, string data)
		{
			// A GameName other than PROTECTION_NAME fails the check even when the entry and its
			// hash match.
			string testName = PlayerPrefs.GetString("GameName", String.Empty);
			if (!testName.Equals(PROTECTION_NAME))
			{
				Debug.LogError("CoreDataProtection.checkIntegrityOfSave : ProtectionEnable is empty");
				return false;
			}

			string prefsName = generatePrefsName(prefsLineName);

			// An absent entry passes, and any hash still stored under the derived key is removed
			// along with it.
			if (!PlayerPrefs.HasKey(prefsLineName)) // если нет данных то можно дальше работать и не надо их загружать
			{
				PlayerPrefs.DeleteKey(prefsName);
				return true;
			}

			if (!PlayerPrefs.HasKey(prefsName) && PlayerPrefs.HasKey(prefsLineName)) // часть данных потеряна
			{
				Debug.LogError("CoreDataProtection.checkIntegrityOfSave : PlayerPrefs not valid key: " + prefsName + " by prefs line: " + prefsLineName);
				return false;
			}

			// This uses the same inputs as writeCheckData, so a pass needs the entry name, the
			// data string and the device ID to equal those used at write time.
			int CryptHash = calculateHash(prefsLineName, data);
			int realtimeHash = PlayerPrefs.GetInt(prefsName, 0);
			if (CryptHash != realtimeHash)
			{
				Debug.LogError("CoreDataProtection.checkIntegrityOfSave : realtimeHash: " + realtimeHash + " not equals cryptHash: " + CryptHash);
				return false;
			}

			return true;
		}

		private static int calculateHash(string prefsLineName, string data)
		{
			// The device ID is part of the input, so the same name and data give a different hash
			// under a different device ID.
			string decryptUnit = prefsLineName + data + CoreDataSync.service_DeviceID;
			string CryptHash = CryptUtils.CryptDecriptString(decryptUnit, DEFAULT_XOR_KEY);
			// Only this int is stored; the transformed string itself is not kept.
			int hash = CryptHash.GetHashCode();

			return hash;
		}

		private static string generatePrefsName(string prefsLineName)
		{
			// This is the same transform as calculateHash but without the data, so each entry name
			// maps to one hash key per device ID.
			string prefsNameUnit = prefsLineName + CoreDataSync.service_DeviceID;
			string prefsName = CryptUtils.CryptDecriptString(prefsNameUnit, DEFAULT_XOR_KEY);

			return prefsName;
		}
	}
}

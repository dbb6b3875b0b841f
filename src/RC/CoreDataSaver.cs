/*
 * Persists game state from CoreData, CoreDataShop, CoreDataOptions, ChallengeData and related
 * holders into PlayerPrefs, using PlayerPrefsX for arrays. Level records are written as string
 * arrays of "DataTypeIndex=value" lines. Part levels, part counts, equipment, challenge statuses,
 * trophies and levels are written together with a CoreDataProtection.WriteCheckData call over a
 * chosen string, and a later CheckData must receive that same string to pass. Most methods rewrite
 * their keys in full from the in-memory values; the remaining setters store plain values with no
 * check data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using RC.DataItem;
using RC.Decals;
using RC.RoverPart;
using RC.UI;
using UnityEngine;

namespace RC
{
	public class CoreDataSaver
	{
		#region Public methods

		/// <summary>
		/// Returns early when the game mode is not savable or there is no current level. Otherwise
		/// it mirrors CurrentLevel into a LevelData stored in CoreData.AllLevel, then writes the id
		/// list, the level's line array and its record time points, each under a key suffixed with
		/// the level id.
		/// </summary>
		public static void SaveCurrentLevel()
		{
			if (!CoreData.gameMode.Savable || CoreData.CurrentLevelIsNull())
				return;

			// The id list comes from the in-memory AllLevel keys, with the current id appended
			// once if absent. This way it includes the current level even though it is built
			// before AllLevel is updated.
			List<int> allLevelIds = CoreData.AllLevel.Keys.ToList();
			if (!allLevelIds.Contains(CoreData.CurrentLevel.levelID))
				allLevelIds.Add(CoreData.CurrentLevel.levelID);

			LevelData currentLD = new LevelData();
			currentLD.LevelId = CoreData.CurrentLevel.levelID;
			currentLD.Purchased = CoreData.CurrentLevel.purchased;
			currentLD.RecordMileage = CoreData.CurrentLevel.recordMileage;
			currentLD.RecordFlightTime = CoreData.CurrentLevel.recordFlightTime;
			currentLD.UserLevel = CoreData.CurrentLevel.userLevel;
			currentLD.MaxLenght = CoreData.CurrentLevel.maxLevelLenght;
			currentLD.CountOfTry = CoreData.CurrentLevel.countOfTry;
			currentLD.WasComplete = CoreData.CurrentLevel.missionWasComplete;
			currentLD.RecordTimePoint = CoreData.CurrentLevel.RecordTimePoint;
			currentLD.TotalRaceStarts = CoreData.CurrentLevel.totalRaceStarts;
			currentLD.TotalDeathsByGazoline = CoreData.CurrentLevel.totalDeathsByGazoline;
			currentLD.TotalDeathsByPilotDown = CoreData.CurrentLevel.totalDeathsByPilotDown;
			currentLD.TotalPartsWereBrake = CoreData.CurrentLevel.totalPartsWereBrake;
			currentLD.TotalFinishLevelCount = CoreData.CurrentLevel.totalFinishLevelCount;
			currentLD.TotalCoinsCollected = CoreData.CurrentLevel.totalCoinsCollected;
			currentLD.TotalJerrycansCollected = CoreData.CurrentLevel.totalJerrycansCollected;
			currentLD.TotalFlyTime = CoreData.CurrentLevel.totalFlyTime;
			currentLD.TotalDistanceTravelled = CoreData.CurrentLevel.totalDistanceTravelled;
			currentLD.TotalDeliveredSkullFrame = CoreData.CurrentLevel.totalDeliveredSkullFrame;
			currentLD.UnlockedByUserLevel = CoreData.CurrentLevel.unlockedByUserLevel;

			// Array position matters, because the check data below reads positions 0, 1, 2, 4 and
			// 7. RecordTimePoint is not among these lines; it goes to its own key.
			string[] saveLineData = {
				(int)LevelData.DataType.LevelId+"="+CoreData.CurrentLevel.levelID,
				(int)LevelData.DataType.RecordMileage+"="+CoreData.CurrentLevel.recordMileage,
				(int)LevelData.DataType.RecordFlightTime+"="+CoreData.CurrentLevel.recordFlightTime,
				(int)LevelData.DataType.UserLevel+"="+CoreData.CurrentLevel.userLevel,
				(int)LevelData.DataType.Purchased+"="+CoreData.CurrentLevel.purchased,
				(int)LevelData.DataType.MaxLenght+"="+CoreData.CurrentLevel.maxLevelLenght,
				(int)LevelData.DataType.CountOfTry+"="+CoreData.CurrentLevel.countOfTry,
				(int)LevelData.DataType.WasComplete+"="+CoreData.CurrentLevel.missionWasComplete,
				(int)LevelData.DataType.TotalRaceStarts+"="+CoreData.CurrentLevel.totalRaceStarts,
				(int)LevelData.DataType.TotalDeathsByGazoline+"="+CoreData.CurrentLevel.totalDeathsByGazoline,
				(int)LevelData.DataType.TotalDeathsByPilotDown+"="+CoreData.CurrentLevel.totalDeathsByPilotDown,
				(int)LevelData.DataType.TotalPartsWereBrake+"="+CoreData.CurrentLevel.totalPartsWereBrake,
				(int)LevelData.DataType.TotalFinishLevelCount+"="+CoreData.CurrentLevel.totalFinishLevelCount,
				(int)LevelData.DataType.TotalCoinsCollected+"="+CoreData.CurrentLevel.totalCoinsCollected,
				(int)LevelData.DataType.TotalJerrycansCollected+"="+CoreData.CurrentLevel.totalJerrycansCollected,
				(int)LevelData.DataType.TotalFlyTime+"="+CoreData.CurrentLevel.totalFlyTime,
				(int)LevelData.DataType.TotalDistanceTravelled+"="+CoreData.CurrentLevel.totalDistanceTravelled,
				(int)LevelData.DataType.TotalDeliveredSkullFrame+"="+CoreData.CurrentLevel.totalDeliveredSkullFrame,
				(int)LevelData.DataType.UnlockedByUserLevel+"="+CoreData.CurrentLevel.unlockedByUserLevel
			};


			//Наполняем данными об уровне синглтон
			CoreData.AllLevel[CoreData.CurrentLevel.levelID] = currentLD;

			PlayerPrefsX.SetIntArray("AllLevels", allLevelIds.ToArray());
			// Only the number of ids is hashed, as text; three levels hash the string "3".
			CoreDataProtection.WriteCheckData("AllLevels", allLevelIds.Count.ToString());
			PlayerPrefsX.SetStringArray("Level_" + CoreData.CurrentLevel.levelID, saveLineData);
			// Hashes the lines for LevelId, RecordMileage, RecordFlightTime, Purchased and
			// WasComplete, joined in that order with no separator. SaveLevelByID reads the same
			// positions, so both writers produce the same check data for the same values.
			CoreDataProtection.WriteCheckData("Level_" + CoreData.CurrentLevel.levelID, saveLineData[0].ToString() + saveLineData[1].ToString() + saveLineData[2].ToString() + saveLineData[4].ToString() + saveLineData[7].ToString());

			List<double> recordTimePoints = CoreData.CurrentLevel.RecordTimePoint;
			List<string> saveLineListRec = new List<string>();
			foreach (var recordTimePoint in recordTimePoints)
			{
				// Each double is narrowed to float before formatting, so the stored text carries
				// float precision only.
				float tempRec = (float)recordTimePoint;
				saveLineListRec.Add(tempRec.ToString());
			}
			PlayerPrefsX.SetStringArray("RecordTimePoints_" + CoreData.CurrentLevel.levelID, saveLineListRec.ToArray());
		}

		/// <summary>
		/// Writes a level already held in CoreData.AllLevel without touching CurrentLevel; unknown
		/// ids are ignored. Unlike SaveCurrentLevel, the id list is read back from the stored
		/// AllLevels array and extended, not rebuilt from the AllLevel keys.
		/// </summary>
		public static void SaveLevelByID(int levelID)
		{
			if (!CoreData.AllLevel.ContainsKey(levelID))
				return;

			List<int> allLevelIds = PlayerPrefsX.GetIntArray("AllLevels").OfType<int>().ToList();
			if (!allLevelIds.Contains(levelID))
				allLevelIds.Add(levelID);

			string[] saveLineData = {
				(int)LevelData.DataType.LevelId+"="+CoreData.AllLevel[levelID].LevelId,
				(int)LevelData.DataType.RecordMileage+"="+CoreData.AllLevel[levelID].RecordMileage,
				(int)LevelData.DataType.RecordFlightTime+"="+CoreData.AllLevel[levelID].RecordFlightTime,
				(int)LevelData.DataType.UserLevel+"="+CoreData.AllLevel[levelID].UserLevel,
				(int)LevelData.DataType.Purchased+"="+CoreData.AllLevel[levelID].Purchased,
				(int)LevelData.DataType.MaxLenght+"="+CoreData.AllLevel[levelID].MaxLenght,
				(int)LevelData.DataType.CountOfTry+"="+CoreData.AllLevel[levelID].CountOfTry,
				(int)LevelData.DataType.WasComplete+"="+CoreData.AllLevel[levelID].WasComplete,
				(int)LevelData.DataType.TotalRaceStarts+"="+CoreData.AllLevel[levelID].TotalRaceStarts,
				(int)LevelData.DataType.TotalDeathsByGazoline+"="+CoreData.AllLevel[levelID].TotalDeathsByGazoline,
				(int)LevelData.DataType.TotalDeathsByPilotDown+"="+CoreData.AllLevel[levelID].TotalDeathsByPilotDown,
				(int)LevelData.DataType.TotalPartsWereBrake+"="+CoreData.AllLevel[levelID].TotalPartsWereBrake,
				(int)LevelData.DataType.TotalFinishLevelCount+"="+CoreData.AllLevel[levelID].TotalFinishLevelCount,
				(int)LevelData.DataType.TotalCoinsCollected+"="+CoreData.AllLevel[levelID].TotalCoinsCollected,
				(int)LevelData.DataType.TotalJerrycansCollected+"="+CoreData.AllLevel[levelID].TotalJerrycansCollected,
				(int)LevelData.DataType.TotalFlyTime+"="+CoreData.AllLevel[levelID].TotalFlyTime,
				(int)LevelData.DataType.TotalDistanceTravelled+"="+CoreData.AllLevel[levelID].TotalDistanceTravelled,
				(int)LevelData.DataType.TotalDeliveredSkullFrame+"="+CoreData.AllLevel[levelID].TotalDeliveredSkullFrame,
				(int)LevelData.DataType.UnlockedByUserLevel+"="+CoreData.AllLevel[levelID].UnlockedByUserLevel
			};

			PlayerPrefsX.SetIntArray("AllLevels", allLevelIds.ToArray());
			CoreDataProtection.WriteCheckData("AllLevels", allLevelIds.Count.ToString());
			PlayerPrefsX.SetStringArray("Level_" + levelID, saveLineData);
			// This guards index 7, the highest position read for the check data.
			if (saveLineData.Length > 7)
				CoreDataProtection.WriteCheckData("Level_" + levelID, saveLineData[0].ToString() + saveLineData[1].ToString() + saveLineData[2].ToString() + saveLineData[4].ToString() + saveLineData[7].ToString());

			List<double> recordTimePoints = CoreData.AllLevel[levelID].RecordTimePoint;
			List<string> saveLineListRec = new List<string>();
			foreach (var recordTimePoint in recordTimePoints)
			{
				float tempRec = (float)recordTimePoint;
				saveLineListRec.Add(tempRec.ToString());
			}
			PlayerPrefsX.SetStringArray("RecordTimePoints_" + levelID, saveLineListRec.ToArray());
		}

		public static void SaveProperty(int objectID)
		{
			// The int is cast to PartType without a range check and handled by the typed overload.
			SaveProperty((CoreDataShop.PartType)objectID);
		}

		public static void SaveProperty(CoreDataShop.PartType typeOfObject)
		{
			// A part missing from PartsLevels is logged, and neither its level nor its check data
			// is written.
			if (!GamePartData.PartsLevels.ContainsKey(typeOfObject))
            {
                Debug.LogError("CoreDataSaver.SaveProperty : Can't save property about " + typeOfObject + " because PartsLevels haven't info about this part.");
                return;
			}

			string prefsLineName = "PropPart_" + (int)typeOfObject;
			// The stored int and the check data are the same level value, so a check of
			// "PropPart_<n>" must pass that value's decimal text.
			PlayerPrefs.SetInt(prefsLineName, GamePartData.PartsLevels[typeOfObject]);
			CoreDataProtection.WriteCheckData(prefsLineName, GamePartData.PartsLevels[typeOfObject].ToString());
		}

		public static void SaveCoins()
		{
		}

		/// <summary>
		/// The count and its decimal text as check data go under "Part_&lt;type&gt;". For example,
		/// type 4 with count 2 writes key "Part_4" = 2, checked against "2".
		/// </summary>
		public static void SavePart(CoreDataShop.PartType type, int count)
		{
			string prefsLineName = "Part_" + (int)type;
			PlayerPrefs.SetInt(prefsLineName, count);
			CoreDataProtection.WriteCheckData(prefsLineName, count.ToString());
		}

		/// <summary>
		/// Stored inverted, as a viewed flag: isNew true writes 0, and false writes 1.
		/// </summary>
		public static void SaveIsPartNew(CoreDataShop.PartType type, bool isNew)
		{
			PlayerPrefs.SetInt("IsPartViewed_" + (int) type, Convert.ToInt32(!isNew));
		}

		/// <summary>
		/// The boolean becomes 0 or 1 through Convert.ToInt32.
		/// </summary>
		public static void SaveSoundEffectState()
		{
			PlayerPrefs.SetInt("SoundEffect", Convert.ToInt32(CoreDataOptions.soundEffectActive));
		}

		public static void SaveSoundMusicState()
		{
			PlayerPrefs.SetInt("SoundMusic", Convert.ToInt32(CoreDataOptions.soundMusicActive));
		}

		public static void SaveEveryplayRecordingState()
		{
			PlayerPrefs.SetInt("EveryplayRecording", Convert.ToInt32(CoreDataOptions.EveryplayEnable));
		}

		public static void SavePurchasedEquipment()
		{
			PlayerPrefsX.SetIntArray("PurchasedEquipment", CoreDataShop.ListPurchasedEquipmentId.ToArray());
			string strIds = string.Empty;
			// The check data joins the ids without a separator, so ids 1 and 23 give "123".
			foreach (var id in CoreDataShop.ListPurchasedEquipmentId) strIds += id.ToString();
			CoreDataProtection.WriteCheckData("PurchasedEquipment", strIds);
		}

		public static void SaveUseEquipment()
		{
			List<string> useEquipment = new List<string>();
			foreach (var packPair in CoreDataShop.ActiveEquipmentPack)
			{
				// Each active pack becomes "typeInt:value"; this key has no check data.
				useEquipment.Add((int)packPair.Key + ":" + packPair.Value);
			}
			PlayerPrefsX.SetStringArray("UseEquipment", useEquipment.ToArray());
		}

		public static void SaveIsEquipmentNew(int equipmentId, bool isNew)
		{
			PlayerPrefs.SetInt("IsEquipmentViewed_" + equipmentId, Convert.ToInt32(!isNew));
		}

		public static void SaveGameStopwatch()
		{
			PlayerPrefs.SetString("GameStopwatch", CoreData.MainData.TotalGameTime.ToString());
		}

		public static void SaveCountOfRace()
		{
			PlayerPrefs.SetInt("countOfRacing", CoreData.MainData.CountOfRacing);
		}

		public static void SaveTotalCountOfRace()
		{
			PlayerPrefs.SetInt("totalCountOfRace", CoreData.MainData.TotalRaceCount);
		}

		public static void SaveCountOfClosingRateMeSplash()
		{
			PlayerPrefs.SetInt("countOfClosingRateMeSplash", CoreData.MainData.CountOfClosingRateMeSplash);
		}

		public static void SaveCountOfStartingGame()
		{
			PlayerPrefs.SetInt("countOfStartingGame", CoreData.MainData.CountOfStartingGame);
		}

		public static void SaveFirstLaunchDate()
		{
			PlayerPrefs.SetString("FirstLaunchDate", CoreData.MainData.FirstLaunchDate.ToString());
		}

		public static void SaveSeqLocationFinish()
		{
			PlayerPrefs.SetInt("seqLocationFinish", CoreData.MainData.SeqLocationFinish);
		}

		public static void SaveSeqiAP()
		{
			PlayerPrefs.SetInt("SeqiAP", CoreData.MainData.SeqiAP);
		}

		public static void SaveMoneyiAP()
		{
			PlayerPrefs.SetInt("MoneyiAP", CoreData.MainData.MoneyiAP);
		}

		public static void SaveConstructedRovers()
		{
			PlayerPrefsX.SetStringArray("ConstructedRovers", CoreData.MainData.constructedRoverHashes.ToArray());
		}

		public static void SaveConstructionZone()
		{
			// A clear preloaded zone returns early, leaving the previously stored zone in place.
			if (CoreData.CarConstructor.PreloadedRoverZoneIsClear)
				return;

			List<string> data = CoreData.CarConstructor.GetRoverZoneList();
			PlayerPrefsX.SetStringArray("ConstructionZone", data.ToArray());
		}

		/// <summary>
		/// Same as the parameterless overload, but stores the zone under the caller's key.
		/// </summary>
		public static void SaveConstructionZone(string SlotKey)
		{
			if (CoreData.CarConstructor.PreloadedRoverZoneIsClear)
				return;

			List<string> data = CoreData.CarConstructor.GetRoverZoneList();
			PlayerPrefsX.SetStringArray(SlotKey, data.ToArray());
		}

		public static void SaveMoonMissionsTotalCountOfTry()
		{
			PlayerPrefsX.SetIntArray("DailyTotalCountOfTry", ChallengeData.TotalCountOfTry);
		}

		public static void SaveMoonTodayLiveBoughtCount()
		{
			PlayerPrefs.SetInt("TodayLiveBoughtCount", ChallengeData.TodayLiveBoughtCount);
		}

		public static void SaveChallengLevels(string key, ChallengeData.ChallengeStatus[] isLevelComplete)
		{
			PlayerPrefsX.SetIntArray(key, Array.ConvertAll(isLevelComplete, delegate (ChallengeData.ChallengeStatus value) { return (int)value; }));
			// Statuses are stored as their int values. The check data is those ints' text joined
			// without a separator, so statuses 1, 0 and 2 give "102".
			CoreDataProtection.WriteCheckData(key, string.Concat(Array.ConvertAll(isLevelComplete, delegate (ChallengeData.ChallengeStatus value) { return ((int)value).ToString(); })));
		}

		public static void SaveTournamentLives()
		{
			PlayerPrefs.SetInt("TourneyAttempts", GameModeTournament.TourneyData.Attempts);
		}

		public static void SaveCurrentTime()
		{
			Debug.Log("delete check this key");
			// Stores the current UTC time as text.
			PlayerPrefs.SetString("currentTimeState", System.DateTime.UtcNow.ToString());

			// LocalTimeWasValid holds the network time only while NTP.IsOk and is removed
			// otherwise, so its presence means the last save had a valid time.
			if (NTP.IsOk)
				PlayerPrefs.SetString("LocalTimeWasValid", Convert.ToString(NTP.Instance.DateNow));
			else
				PlayerPrefs.DeleteKey("LocalTimeWasValid");

		}

		/// <summary>
		/// Encodes a 5 by 10 grid row by row. Each cell is "type:rotation|", empty cells are
		/// "0:0|", and rows are joined by "#". A row whose first cell has type 3 and rotation 1
		/// starts with "3:1|".
		/// </summary>
		private static string roverZoneToString()
		{
			List<string> zone = new List<string>();
			for (int i = 0; i < 5; i++)
			{
				string row = string.Empty;
				for (int j = 0; j < 10; j++)
				{
					if (CoreData.CarConstructor.PreloadedRoverZone[i, j] == null)
					{
						row += 0 + ":" + 0 + "|";
						continue;
					}
					row += (int)CoreData.CarConstructor.PreloadedRoverZone[i, j].ObjectType + ":" + (int)CoreData.CarConstructor.PreloadedRoverZone[i, j].RotatePosition + "|";
				}
				zone.Add(row);
			}
			return string.Join("#",zone.ToArray());
		}

		/// <summary>
		/// Updates the named attribute on the first child of container whose id attribute equals
		/// levelId. If no child matches, it appends a new nameOfTag element carrying the id and the
		/// attribute.
		/// </summary>
		private static void saveAsAttribute(XElement container, string nameOfTag, int levelId, string nameOfAttribute, string value)
		{
			foreach (var element in container.Elements())
			{
				if (Convert.ToInt32(element.Attribute("id").Value) == levelId)
				{
					element.Attribute(nameOfAttribute).Value = value;
					return;
				}
			}
			XElement newLevelElement = new XElement(nameOfTag, new XAttribute("id", levelId), new XAttribute(nameOfAttribute, value));
			container.Add(newLevelElement);
		}

		public static void SaveDailyMission(int dailyMissionIndex)
		{
		}

		public static void SaveAsteroidMission(int asteroidMissionIndex, Dictionary<CoreDataShop.PartType, int> parts)
		{
		}

		public static void SaveReceipt(string receipt)
		{
			// The index is incremented before use, so the first receipt lands in
			// "TransactionReceipt_1" and the index equals the number of receipts stored.
			int receiptIndex = PlayerPrefs.GetInt("TransactionReceiptIndex", 0);
			receiptIndex++;
			PlayerPrefs.SetString("TransactionReceipt_" + receiptIndex, receipt);
			PlayerPrefs.SetInt("TransactionReceiptIndex", receiptIndex);
		}

		public static void SetLastJoinDateByEventName(string eventName)
		{
			DateTime curTime = DateTime.Now;
			DateTime lastJoinDate = CoreDataLoader.GetLastJoinDateByEventName(eventName);
			// Only moves the stored date forward: a current time at or before the saved date
			// leaves it unchanged.
			if (curTime.CompareTo(lastJoinDate) > 0)
				PlayerPrefs.SetString("SpecialEventLastJoinDate_" + eventName, curTime.ToString());
		}

		public static void SetLootsByEventName(string eventName, Dictionary<string, bool> lootsID)
		{
			// Only the loot ids are saved; the bool values are dropped.
			string[] ids = lootsID.Keys.ToArray();
			PlayerPrefsX.SetStringArray("SpecialEvent_" + eventName, ids);
		}

		public static void SetCompletedEvent(string eventName)
		{
			// A name already present is ignored. Otherwise it is added in memory and the whole
			// list is rewritten.
			if (CoreData.CompletedSpecialEvents.Contains(eventName))
				return;

			CoreData.CompletedSpecialEvents.Add(eventName);
			PlayerPrefsX.SetStringArray("SpecialEvents", CoreData.CompletedSpecialEvents.ToArray());
		}

		public static void SetNotifiedSpecialEventOnStart(string eventName)
		{
			// Reads the stored list through CoreDataLoader, appends the name once, and writes the
			// whole list back.
			List<string> sepcialEventsForNotify = CoreDataLoader.GetNotifiedSpecialEventsOnStart();
			if (sepcialEventsForNotify.Contains(eventName))
				return;
			sepcialEventsForNotify.Add(eventName);
			PlayerPrefsX.SetStringArray("SpecialEventsStartNotify", sepcialEventsForNotify.ToArray());
		}

		public static void SetTrophyData(TrophyData trData)
		{
			// A single line "StateIndex=stateInt"; the check data is that same line.
			string[] saveLineData = {
				(int)TrophyData.TrophyDataType.State + "=" + (int)trData.State
			};
			PlayerPrefsX.SetStringArray("Trophy_" + trData.ID.ToString(), saveLineData);
			CoreDataProtection.WriteCheckData("Trophy_" + trData.ID.ToString(), saveLineData[0].ToString());

			if (SplashDevMenu.isLogDebugInfo)
				Debug.Log("CoreDataSaver.SetTrophyData : " + trData.Name + " success");
		}

		public static void SetTrophyTaskData(BaseTrophyTask trTskData)
		{
			string[] saveLineData = {
				(int)BaseTrophyTask.TrophyTaskDataType.State + "=" + (int)trTskData.State
			};
			// The key uses the task ID's int value.
			PlayerPrefsX.SetStringArray("TrophyTask_" + ((int)trTskData.ID).ToString(), saveLineData);
			CoreDataProtection.WriteCheckData("TrophyTask_" + ((int)trTskData.ID).ToString(), saveLineData[0].ToString());


			if (SplashDevMenu.isLogDebugInfo)
				Debug.Log("CoreDataSaver.SetTrophyTaskData : " + trTskData.ID + " success");
		}

		public static void SetNotShowedTrophyTasks(List<CoreDataShop.TrophyTask> notShowedTasks)
		{
			// The check data is the task ints concatenated without a separator, while the array
			// key stores them as ints. For example, tasks 2 and 15 give "215".
			string notShowedTasksSave = string.Empty;
			foreach (var tsk in notShowedTasks)
			{
				notShowedTasksSave += (int)tsk;
			}

			PlayerPrefsX.SetIntArray("TrophiesNotShowedYet", Array.ConvertAll(notShowedTasks.ToArray(), delegate (CoreDataShop.TrophyTask value) { return (int)value; }));
			CoreDataProtection.WriteCheckData("TrophiesNotShowedYet", notShowedTasksSave);

			if (SplashDevMenu.isLogDebugInfo)
				Debug.Log("CoreDataSaver.SetTrophyTasks : success");
		}

		#endregion

	}
}

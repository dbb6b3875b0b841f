/*
 * Holds the values the level-ended screen shows and picks which rewarded-video offer its ad button
 * carries. Each Ad* method checks video availability for its zone. On success it fills adZone,
 * enableAdButton, adButtonText and the success callback; on failure it only clears enableAdButton.
 * The two selectors roll a number from 1 to 99 to decide whether to try crystals or refuel before
 * coins. The static callbacks apply the reward, log analytics, and set alreadyActiveVideo and
 * clear needActiveSplashEnd.
 */
namespace RC.UI
{
	using Currency;
	using SDK;
	using SDK.AdNetwork;
	using System;
	using UnityEngine;

	public class LevelEndedConfiguration
	{
		public SplashLevelEnded.HeaderType headerSprite = SplashLevelEnded.HeaderType.pilotDown;

		public string hintText;
		public string adButtonText;
		public bool enableAdButton;
		public Action onAdRewardedVideoResultSuccess;
		public MobMediationManager.ADZones adZone;

		public double time = -1;
		public int distance;
		public bool isDistanceBest;
		public double deltaTime;
		public int coins;
		public int xp;

		// Выбирается случайное число от 1 до 99; если оно меньше или равно коэффициенту замены монет на кристаллы
		// и реклама за кристаллы доступна, возвращается true. Иначе пробуем рекламу за монеты.
		public bool AdForCrystalOrCoins(int crystals, MobMediationManager.ADZones zoneCrystals, int coins, MobMediationManager.ADZones zoneCoins)
		{
			int random = UnityEngine.Random.Range(1, 100);

			// AdForCrystal runs only when the roll passes; if it fails it clears enableAdButton,
			// and AdForCoins then overwrites all the fields. With a coefficient of 20, rolls 1 to
			// 20 (20 of 99) try crystals first.
			if (random <= CoreData.COINS_TO_CRYSTAL_COEF && this.AdForCrystal(crystals, zoneCrystals))
			{
				return true;
			}

			if (this.AdForCoins(coins, zoneCoins))
			{
				return true;
			}

			return false;
		}

		// Выбирается случайное число от 1 до 99; если оно не больше коэффициента заправки, лимит топлива не нулевой,
		// топливо закончилось и реклама за заправку доступна, возвращается true.
		// Если топливо не закончилось, пробуем рекламу за монеты.
		public bool AdsForRefuelOrCoins(CoreData.GameState gameState, int coins)
		{
			int random = UnityEngine.Random.Range(1, 100);

			// When fuel is empty but the roll, the real limit or the video check fails, false is
			// returned with no coins fallback, because the else-if requires a state other than
			// fuelEmpty.
			if (random <= CoreData.REFUEL_COEF && 
				CoreData.CurrentLevel.energyRealLimit != 0 &&
				gameState == CoreData.GameState.fuelEmpty && 
				this.AdForRefuel()
				)
			{
				return true;
			}
			else if (gameState != CoreData.GameState.fuelEmpty &&
				this.AdForCoins(coins, MobMediationManager.ADZones.failCoins)
				)
			{
				return true;
			}

			return false;
		}

		public bool AdForRefuel()
		{
			if (!MobMediationSDK.IsRewardedVideoAvalible(MobMediationManager.ADZones.failRefuel))
			{
				this.enableAdButton = false;
				return false;
			}

			this.adZone = MobMediationManager.ADZones.failRefuel;
			this.enableAdButton = true;
			this.onAdRewardedVideoResultSuccess = refuel_onAdRewardedVideoResult;
			this.adButtonText = TextPresets.Get(TextPresets.REFUEL_THE_ROVER);

			return true;
		}

		private static void refuel_onAdRewardedVideoResult()
		{
			if (SplashDevMenu.isLogDebugInfo)
			{
				Debug.Log("GameModeNormal.makeRefuel : Video for fuel was finished.");
			}

			SplashLevelEnded endedSplash = SplashController.Instance.splashLevelEnded;
			var level = CoreData.CurrentLevel;
			endedSplash.CloseSplash();
			// Refills to the real limit, counts one more refuel and takes back one gasoline death.
			level.energy = level.energyRealLimit;
			level.countOfRefuel += 1;
			level.totalDeathsByGazoline -= 1;
			// fuelEmpty returns to the game, pilotDown and criticalAltitude restart the level-end
			// splash coroutine, and any other state is left unchanged.
			if (CoreData.gameState == CoreData.GameState.fuelEmpty)
			{
				CoreData.gameState = CoreData.GameState.returnToGame;
			}
			else if (CoreData.gameState == CoreData.GameState.pilotDown ||
				CoreData.gameState == CoreData.GameState.criticalAltitude)
			{
				GameController.Instance.StartCoroutine(GameController.Instance.showSplashLevelEnd());
			}
			Analytics.Instance.LogEventFinishWatchAd(endedSplash.ToString(), "rewarded", "refuel", 0);
			CoreData.CurrentLevel.alreadyActiveVideo = true;
			GameController.needActiveSplashEnd = false;
		}

		/// <summary>
		/// Настраивает кнопку рекламы за кристаллы.
		/// Если видео недоступно, кнопка выключается и возвращается false.
		/// </summary>
		public bool AdForCrystal(int crystals, MobMediationManager.ADZones zone)
		{
			if (!MobMediationSDK.IsRewardedVideoAvalible(zone))
			{
				this.enableAdButton = false;
				return false;
			}

			this.adZone = zone;
			this.enableAdButton = true;
			// The lambda captures crystals when the button is set up, so the reward equals the
			// amount shown in the button text.
			this.onAdRewardedVideoResultSuccess = () => crystal_onAdRewardedVideoResult(crystals);
			this.adButtonText = string.Format("{0}\n{1}{2}",
				TextPresets.Get(TextPresets.GET_FREE_CRYSTALS), crystals, TextPresets.CRYSTALS);

			return true;
		}

		private static void crystal_onAdRewardedVideoResult(int crystals)
		{
			CurrencyManager.AddMoney(crystals, CurrencyType.CRYSTALS, CurrencyManager.REASON_OF_CHANGE.rewarded_ads);

			Analytics.Instance.LogEventFinishWatchAd(SplashController.SplashNames.SplashLevelEnded.ToString(), "rewarded", CurrencyType.CRYSTALS.ToString(), crystals);
			CoreData.CurrentLevel.alreadyActiveVideo = true;
			GameController.needActiveSplashEnd = false;
		}

		public bool AdForCoins(int coins, MobMediationManager.ADZones zone)
		{
			if (!MobMediationSDK.IsRewardedVideoAvalible(zone))
			{
				this.enableAdButton = false;
				return false;
			}

			this.adZone = zone;
			this.enableAdButton = true;
			this.onAdRewardedVideoResultSuccess = () => coins_onAdRewardedVideoResult(coins);
			this.adButtonText = string.Format("{0}\n{1}{2}",
				TextPresets.Get(TextPresets.GET_FREE_COINS), coins, TextPresets.COINS);

			return true;
		}

		private static void coins_onAdRewardedVideoResult(int coins)
		{
			SplashLevelEnded endedSplash = SplashController.Instance.splashLevelEnded;
			// The amount added comes from CoreData.GetVideoViewBonus; the coins argument given to
			// AdForCoins appears only in the button text.
			int bonus = CoreData.GetVideoViewBonus(CurrencyType.COINS);
			if (SplashDevMenu.isLogDebugInfo)
			{
				Debug.Log("GameModeNormal.AdsForRefuelOrCoins_onAdRewardedVideoResult : Awarded " + bonus + " " + endedSplash.name);
			}
			CurrencyManager.AddMoney(bonus, CurrencyType.COINS, CurrencyManager.REASON_OF_CHANGE.rewarded_video_level_end);

			Analytics.Instance.LogEventFinishWatchAd(SplashController.SplashNames.SplashLevelEnded.ToString(), "rewarded", CurrencyType.COINS.ToString(), bonus);
			CoreData.CurrentLevel.alreadyActiveVideo = true;
			GameController.needActiveSplashEnd = false;
		}
	}
}

/*
 * Runs the checkpoint offer on the level-end screen. OnEnable reads the last taken checkpoint,
 * sets the button labels and prepares the countdown. CountdownAnimation yields on fixed updates,
 * so it runs as a Unity coroutine; it counts secondsToEnd down until the time runs out or close
 * sets skipCheckpoint. The player can pay crystals or watch a rewarded video, and either success
 * path sets restartFromCheckpoint and calls ResetAllParams, which rolls level state back to the
 * checkpoint's saved settings. The handlers share the pause flag, which freezes the countdown
 * while a purchase or video is pending. Subscriptions made in OnEnable and in the adEnable setter
 * are undone in OnDisable.
 */
namespace RC.UI
{
	using Currency;
	using Level;
	using SDK;
	using SDK.AdNetwork;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class CheckpointLevelEnd : MonoBehaviour
	{
		/// <summary>
		/// Just under ten seconds, so the counter, which shows (int)secondsToEnd + 1, starts at 10
		/// rather than 11.
		/// </summary>
		private const float TIME_TO_SKIP_CHECKPOINT = 9.999f;

		[Header("Ad")]
		[SerializeField]
		private SimpleBtn adButton = default;
		[SerializeField]
		private ShadowTextMesh adButtonText = default;
		[SerializeField]
		private tk2dBaseSprite adButtonTextIcon = default;

		[Header("Circle Bar")]
		[SerializeField]
		private CircleBar circleBar = default;
		[SerializeField]
		private ShadowTextMesh counterText = default;
		[Header("Other")]
		[SerializeField]
		private tk2dUIItem item = default;
		[SerializeField]
		private SimpleBtn crystalsButton = default;
		/// <summary>
		/// Дистанция между ценниками кнопок
		/// </summary>
		[SerializeField]
		private float spaceBetweenButtons = 5.4f;

		public static event CheckPoint.CheckPointAction OnCheckpointStartLoading;

		public static event Action OnReset = delegate { };

		private CheckPoint checkPoint;
		private float secondsToEnd;
		private bool pause;
		private bool skipCheckpoint;
		private bool adEnableCache;


		/// <summary>
		/// The layout is applied on every assignment, but events are subscribed or removed only
		/// when the value differs from adEnableCache, so handlers are never attached twice.
		/// </summary>
		private bool adEnable
		{
			set
			{
				if (value)
				{
					this.adButton.gameObject.SetActive(true);
					this.adButton.transform.localPosition = new Vector3(this.spaceBetweenButtons / 2, 0, 0);
					this.crystalsButton.transform.localPosition = new Vector3(-this.spaceBetweenButtons / 2, 0, 0);
				}
				else
				{
					this.adButton.gameObject.SetActive(false);
					this.crystalsButton.transform.localPosition = Vector3.zero;
				}

				if (value == this.adEnableCache)
				{
					return;
				}

				this.adEnableCache = value;
				if (value)
				{
					MobMediationSDK.OnAdRewardedSuccess += this.onAdRewardedVideoResultSuccess;
					MobMediationSDK.OnAdVideoFinished += this.onAdRewardedVideoFinished;
					this.adButton.OnButtonClick += this.watchVideoBtnClick;
				}
				else
				{
					MobMediationSDK.OnAdRewardedSuccess -= this.onAdRewardedVideoResultSuccess;
					this.adButton.OnButtonClick -= this.watchVideoBtnClick;
					MobMediationSDK.OnAdVideoFinished -= this.onAdRewardedVideoFinished;
				}
			}
		}

		private void OnEnable()
		{
			Debug.Log("CheckPointLevelEnd OnEnable");
			// Проверяем, доступно ли видео насчёт чекпоинтов.
			this.adEnable = MobMediationSDK.IsRewardedVideoAvalible(MobMediationManager.ADZones.failCheckpoint);

			// Cleared so that a close from an earlier showing does not end the new countdown at
			// once.
			this.skipCheckpoint = false;
			// Начинаем слушать кнопки.
			this.crystalsButton.OnButtonClick += this.checkPointButtonCrystalsClick;
			this.item.OnClick += this.close;

			// Находим сохранённый чекпоинт.
			this.checkPoint = CheckPoint.LastTakenCheckpoint;
			// With no checkpoint the timer is shown as already finished (counter 0, full bar), and
			// skipCheckpoint keeps CountdownAnimation's loop from running.
			if (this.checkPoint == null)
			{
				this.pause = false;
				this.skipCheckpoint = true;
				this.secondsToEnd = 0;
				this.counterText.setText("0");
				this.circleBar.AngleLength = 360;
			}
			else
			{
				// Изменяем цену на кнопке использования чекпоинта.
				int priceInCrystals = this.checkPoint.PriceInCrystalsOfCheckpoint();
				if (priceInCrystals != 0)
				{
					this.crystalsButton.SetText(priceInCrystals + TextPresets.CRYSTALS, 0.65f);
				}
				else
				{
					this.crystalsButton.SetText(TextPresets.Get(TextPresets.FREE), 0.65f);
				}
				this.adButtonText.setText(TextPresets.Get(TextPresets.WATCH_VIDEO));
				RC2.RC2Utill.PositionIconAndText(this.adButtonTextIcon, this.adButtonText.MainMesh, RC2.RC2Utill.Anchor.Middle, 0.1f, true, true);

				// Если паузы не было или персонажу хватает кристаллов на чекпоинт, счётчик начинается заново.
				// Иначе продолжаем отсчёт с оставшегося времени.
				CurrencyItem buytoCheckpoint = new CurrencyItem(this.checkPoint.PriceInCrystalsOfCheckpoint(), CurrencyType.CRYSTALS);
				bool canBuyToCheckpoint = CurrencyManager.CanBuy(buytoCheckpoint.Money, buytoCheckpoint.CurrencyType);
				
				if (!this.pause || canBuyToCheckpoint)
				{
					this.secondsToEnd = TIME_TO_SKIP_CHECKPOINT;
				}
				// Cleared after the check above, so the countdown runs again once the panel is
				// shown.
				this.pause = false;

				this.counterText.setText(((int)this.secondsToEnd + 1).ToString());
				// Example of a resumed timer: with secondsToEnd left at 4.2, the counter reads 5
				// and the bar covers (9.999 - 4.2) * 360 / 9.999, about 208.8 degrees.
				this.circleBar.AngleLength = (TIME_TO_SKIP_CHECKPOINT - this.secondsToEnd) * 360 / TIME_TO_SKIP_CHECKPOINT;
			}
		}

		private void OnDisable()
		{
			// Nulling the checkpoint makes late ad or purchase callbacks return early; setting
			// adEnable to false hides the ad button and drops the ad subscriptions.
			this.checkPoint = null;
			this.adEnable = false;
			this.crystalsButton.OnButtonClick -= this.checkPointButtonCrystalsClick;
			this.item.OnClick -= this.close;
		}

		public void ResetAllParams()
		{
			Debug.Log("CheckPointLevelEnd ResetAllParams");
			if (this.checkPoint == null)
			{
				return;
			}

			if (OnCheckpointStartLoading != null)
			{
				OnCheckpointStartLoading(this.checkPoint);
			}

			var currentLevel = CoreData.CurrentLevel;
			// Local x position converted to whole metres by truncation for the analytics event.
			int metreDistance = (int)(this.checkPoint.transform.localPosition.x / CarBlackBox.METRIC_COEFF);
			Analytics.Instance.LogEventCheckpointUse(currentLevel.levelID, this.checkPoint.name, metreDistance, this.checkPoint.countOfTry);
		
			currentLevel.energy = this.checkPoint.checkpointSettings.energy;
			currentLevel.energyLimit = this.checkPoint.checkpointSettings.energyLimit;
			currentLevel.energyRealLimit = this.checkPoint.checkpointSettings.energyRealLimit;
			currentLevel.turboIsActivated = this.checkPoint.checkpointSettings.turboIsActivated;
			currentLevel.anyPartWasBroken = this.checkPoint.checkpointSettings.anyPartWasBroken;
			// The saved roof state is stored in the static flag and then applied to the first
			// cabin part found; the loop stops after that one.
			RoofJoint.EnableRoofJoint = this.checkPoint.checkpointSettings.cabinRoofIsAlive;
			foreach (RC.CarElement.Part part in RoverImpact.AllRoverParts)
			{
				if (part.Info.Type == CoreDataShop.PartType.cabin)
				{
					part.GetComponent<RC.CarElement.PartSPrCabin>().roofJoint.SwitchRoof(RoofJoint.EnableRoofJoint);
					break;
				}
			}
			currentLevel.flightTime = 0;
			currentLevel.Coin = 0;
			CarBlackBox.ClearAllStats();
			CarBlackBox.ResetPrevCabinPosition();
			BaseLoot.ActivateLootsOfType(BaseLoot.LootType.Battary);
			currentLevel.mileage = this.checkPoint.checkpointSettings.mileage;
			currentLevel.progress = this.checkPoint.checkpointSettings.progress;
			currentLevel.totalDistanceTravelled = this.checkPoint.checkpointSettings.totalDistanceTravelled;
			// Keeps only the first lastTimePointIndex entries of the current time points, so that
			// index must not exceed the list's count.
			List<double> RealTimePoint = new List<double>();
			for (int i = 0; i < this.checkPoint.checkpointSettings.lastTimePointIndex; i++)
			{
				RealTimePoint.Add(currentLevel.RealTimePoint[i]);
			}
			currentLevel.RealTimePoint = RealTimePoint;
			// A new dictionary is built, so later changes to active part counts leave the
			// checkpoint snapshot untouched.
			RoverImpact.countOfActivePart = new Dictionary<CoreDataShop.PartType, int>(RoverImpact.checkPointSavedcountOfActivePart);
			// The jet button goes back to Normal when a turbine is fitted but turbo was not yet
			// active at the checkpoint.
			if (RoverImpact.GetCountOfActivePart(CoreDataShop.PartType.turbine) > 0 && !currentLevel.turboIsActivated)
			{
				CarController.btnJetState =  CarController.BtnJetState.Normal;
			}
			CoreData.gameMode.ReturnToGame();
			currentLevel.CountOfUsingCheckpoint++;
			// OnReset starts with an empty delegate, so it is invoked without the null check that
			// OnCheckpointStartLoading needs.
			OnReset.Invoke();

			// Перезапускаем запись видео: если буфер активен, сначала останавливаем запись.
			if (EveryplaySDK.VideoBufferIsActive)
			{
				EveryplaySDK.StopRecording();
			}
			EveryplaySDK.StartRecording();
		}

		public IEnumerator CountdownAnimation()
		{
			Debug.Log("CheckPointLevelEnd CountdownAnimation");

			// Each pass redraws the bar and counter, waits one fixed update, then subtracts
			// Time.deltaTime unless paused. While paused the display holds its values, and the
			// loop ends only once secondsToEnd drops below zero or close sets skipCheckpoint.
			while (!this.skipCheckpoint && this.secondsToEnd >= 0)
			{
				this.circleBar.AngleLength = (TIME_TO_SKIP_CHECKPOINT - this.secondsToEnd) * 360 / TIME_TO_SKIP_CHECKPOINT;
				this.counterText.setText(((int)this.secondsToEnd + 1).ToString());

				yield return new WaitForFixedUpdate();
				if (!this.pause)
				{
					this.secondsToEnd -= Time.deltaTime;
				}
			}
			// Clears pause so a pause left over from a handler does not carry into the next
			// showing.
			this.pause = false;
			// The countdown ends at 0 with a full bar, as a screen without a checkpoint shows it.
			this.counterText.setText("0");
			this.circleBar.AngleLength = 360;
		}

		private void watchVideoBtnClick(object sender)
		{
			Debug.Log("CheckPointLevelEnd watchVideoBtnClick");
			if (this.checkPoint == null)
			{
				return;
			}

			// Если видео не доступно, то не показываем.
			if (!MobMediationSDK.IsRewardedVideoAvalible(MobMediationManager.ADZones.failCheckpoint))
			{
				return;
			}

			if (SplashDevMenu.isLogDebugInfo)
			{
				Debug.Log("CheckpointLevelEnd.watchVideoBtnClick : ShowAd zoneIDcheckpoint");
			}
			// Holds the countdown while the video plays; onAdRewardedVideoFinished or
			// onAdRewardedVideoResultSuccess clears it.
			this.pause = true;

			SplashManager.Instance.gameObject = this.gameObject;
			SplashManager.loadAd(3);
			// The success handler is passed here directly and is also subscribed to
			// OnAdRewardedSuccess through adEnable; its checkpoint null check returns once
			// OnDisable has cleared the checkpoint.
			YAdsController.ShowVideo(2, "失败复活", onAdRewardedVideoResultSuccess);
		}

		private void checkPointButtonCrystalsClick(object sender)
		{
			Debug.Log("CheckPointLevelEnd checkPointButtonCrystalsClick");
			if (this.checkPoint == null)
			{
				return;
			}

			CurrencyItem item = new CurrencyItem(this.checkPoint.PriceInCrystalsOfCheckpoint(), CurrencyType.CRYSTALS);
			// The countdown is held only when the price can't be covered; buyCheckPoint and
			// onDiscard, the callbacks passed to TryBuy, both clear pause.
			if (!CurrencyManager.CanBuy(item.Money, item.CurrencyType))
			{
				this.pause = true;
			}
			CurrencyManager.TryBuy(item, CurrencyManager.REASON_OF_CHANGE.buy_checkpoint, null, this.buyCheckPoint, this.onDiscard);
		}

		private void buyCheckPoint(object sender)
		{
			Debug.Log("CheckPointLevelEnd buyCheckPoint");
			this.pause = false;
			// The game state is set before ResetAllParams, which ends by returning to the game.
			CoreData.gameState = CoreData.GameState.restartFromCheckpoint;
			this.ResetAllParams();
		}

		private void onDiscard(object sender)
		{
			this.pause = false;
		}

		public void onAdRewardedVideoResultSuccess()
		{
			Debug.Log("CheckpointLevelEnd.onAdRewardedVideoResultSuccess");
			if (this.checkPoint == null)
			{
				return;
			}

			this.pause = false;
			if (SplashDevMenu.isLogDebugInfo)
			{
				Debug.Log("CheckpointLevelEnd.onAdRewardedVideoResultSuccess : Video for checkpoint was finished.");
			}
			CoreData.gameState = CoreData.GameState.restartFromCheckpoint;
			this.ResetAllParams();
			Analytics.Instance.LogEventFinishWatchAd(SplashController.SplashNames.SplashLevelEnded.ToString(), "rewarded", "checkpoint", 0);
		}

		private void onAdRewardedVideoFinished(MobMediationSDK.AdType type)
		{
			Debug.Log("CheckPointLevelEnd onAdRewardedVideoFinished");
			this.pause = false;
		}

		private void close()
		{
			Debug.Log("CheckPointLevelEnd close");
			// Only ends the countdown loop; CountdownAnimation then shows 0 with a full bar.
			this.skipCheckpoint = true;
		}
	}
}

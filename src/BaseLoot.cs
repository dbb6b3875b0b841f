/*
 * A pickup that, when a 2D collider first touches it, runs a reaction chosen in Start by its type:
 * refilling energy, adding coins, or marking an event item found. It then fades its icon and glow
 * while floating upward, and is deactivated when the move ends. Collected pickups go into a shared
 * static list so that ActivateLootsOfType can restore them to their captured start position and
 * colours. An optional indication region reports enter and exit through RegionTriggered, and that
 * state, together with camera visibility, is broadcast through the static VisibleRegionAction and
 * LootVisibilityChanged delegates.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RC;
using RC.DataItem;
using UnityEngine;


public abstract class BaseLoot : MonoBehaviour
{
	/// <summary>
	/// Each value is cast to int and used as the icon's sprite id. Money00 has no case in Start; it
	/// is the sprite shown after a drop box opens.
	/// </summary>
	public enum LootType
	{
		Money00 = 67,
		Money01 = 176,
		Money03 = 177,
		Money05 = 5,
		Battary = 69,
		DropBox = 68,
		Pumpkin = 89,
		Token = 108,
		HalloweenBox1 = 323,
		HalloweenBox2 = 322,
		Candy = 598,
	}


	//Static fields....

	[HideInInspector]
	public static float CoeffCoins = 1f;

	/// <summary>
	/// Shared by every instance, and cleared whenever any loot runs Start, so it only holds pickups
	/// collected after the most recent Start.
	/// </summary>
	public static List<BaseLoot> allCollectedLootsList = new List<BaseLoot>();

	public static bool EnableLoot = true;


	//Events....

	public static System.Action<bool, bool, BaseLoot> VisibleRegionAction = (isActive, onFocus, loot) => { };

	/// <summary>
	/// Invoked with focus first and region state second, which is the reverse of the argument order
	/// used for VisibleRegionAction.
	/// </summary>
	public static System.Action<bool, bool, BaseLoot> LootVisibilityChanged = (onFocus, isActive, loot) => { };

	public System.Action LootWasActivated = () => { };


	//Instance fields....

	[SerializeField]
	protected string id;

	[SerializeField]
	protected LootType lootTypeCash;

	[SerializeField]
	protected tk2dSprite icon;

	[SerializeField]
	protected tk2dSprite glow;

	[SerializeField]
	protected tk2dTextMesh coinsCoutMesh;

	[SerializeField]
	public float indicationDistanceX;

	[SerializeField]
	public float indicationDistanceMaxY;

	[SerializeField]
	public float indicationDistanceMinY;

	/// <summary>
	/// Optional. When it is null, no visibility collider is generated and region events never
	/// arrive.
	/// </summary>
	[SerializeField]
	private BatteryIndicationRegion region;

	/// <summary>
	/// Set on the first collection. It blocks further triggers and region updates until
	/// ActivateLootsOfType clears it.
	/// </summary>
	private bool isEmpty;
	private Vector3 startPos;
	private Color iconStartColor;
	private Color glowStartColor;
	/// <summary>
	/// Stays a no-op for types with no case in Start, such as Money00 or the Halloween boxes. Those
	/// still animate away but grant nothing.
	/// </summary>
	private System.Action gotLoot = () => { };


	//Constants.

	private const float lootAnimationTime = 0.85f;
	private const float ozDefPosition = 1;


	//Property styled members.

	public LootType lootType
	{
		get
		{
			return lootTypeCash;
		}
		// The sprite update is skipped while icon is null.
		set
		{
			lootTypeCash = value;
			if (icon != null)
			{
				updateType();
			}
		}
	}

	private bool regionIsActiveCache;

	private bool regionIsActive
	{
		get
		{
			return regionIsActiveCache;
		}
		// Every assignment fires VisibleRegionAction, even when the value has not changed.
		set
		{
			regionIsActiveCache = value;
			VisibleRegionAction(regionIsActiveCache, lootOnFocus, this);
		}
	}

	private bool lootOnFocusCache;

	private bool lootOnFocus
	{
		get
		{
			return lootOnFocusCache;
		}
		set
		{
			lootOnFocusCache = value;
			// Fires when focus is lost, or when focus is gained while the region is active.
			// Gaining focus outside the region raises nothing.
			if (!lootOnFocusCache || (regionIsActive && lootOnFocusCache))
			{
				LootVisibilityChanged(lootOnFocusCache, regionIsActive, this);
			}
		}
	}

	private Transform lootTransformCash;

	public Transform lootTransform
	{
		get
		{
			if (lootTransformCash == null)
			{
				lootTransformCash = gameObject.transform;
			}
			return lootTransformCash;
		}
		set
		{
			lootTransformCash = value;
		}
	}

	private Transform glowTransformCash;

	protected Transform glowTransform
	{
		get
		{
			if (glowTransformCash == null)
			{
				glowTransformCash = glow.transform;
			}
			return glowTransformCash;
		}
		set
		{
			glowTransformCash = value;
		}
	}


	//Methods....

	protected void updateType()
	{
		// SetSprite is only called when the sprite actually differs.
		if (icon.spriteId != (int)lootTypeCash)
		{
			icon.SetSprite((int)lootTypeCash);
		}
	}

	protected void setDefaultOzPosition()
	{
		if (lootTransform.localPosition.z != ozDefPosition)
		{
			lootTransform.localPosition = new Vector3(lootTransform.localPosition.x, lootTransform.localPosition.y, ozDefPosition);
		}
	}

	/// <summary>
	/// Only deactivates the object, so ActivateLootsOfType can re-enable it later.
	/// </summary>
	protected virtual void destroyObject()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means an inactive pickup ignores region
	/// events.
	/// </summary>
	private void OnEnable()
	{
		if (region != null)
		{
			region.RegionTriggered += regionAction;
		}
	}

	protected virtual void Start()
	{
		allCollectedLootsList.Clear();

		// Captures the start state that ActivateLootsOfType restores.
		startPos = lootTransform.position;
		iconStartColor = icon.color;
		glowStartColor = glow.color;

		coinsCoutMesh.gameObject.SetActive(false);

		if (region != null)
		{
			region.GenerateVisibilityCollider(indicationDistanceX, indicationDistanceMaxY, indicationDistanceMinY);
		}

		switch (lootTypeCash)
		{
			case LootType.Battary:
				gotLoot = battaryReaction;
				lootTransform.gameObject.AddComponent<MeshRenderer>();
				break;
			case LootType.DropBox:
				gotLoot = dropBoxReaction;
				break;
			case LootType.Money01:
			case LootType.Money03:
			case LootType.Money05:
				gotLoot = addCoinsForMoneyLoot;
				break;
			case LootType.Pumpkin:
				// Outside special-event mode a pumpkin keeps the no-op reaction.
				if (CoreData.gameMode.Id != CoreData.GameModeId.SpecialEvent)
				{
					break;
				}
				// A pumpkin whose id was already found is hidden, so each id can be collected only
				// once.
				if (CoreData.CurrentLevel.SpecialEvent.Loot.WasFounded(id))
				{
					gameObject.SetActive(false);
				}
				else
				{
					gotLoot = pumpkinReaction;
				}
				break;
			case LootType.Token:
				if (CoreDataShop.Xmas2016EventItem.Loot.WasFounded(id))
				{
					gameObject.SetActive(false);
				}
				else
				{
					gotLoot = tokenReaction;
				}
				break;
			// Candy is always hidden at start.
			case LootType.Candy:
				gameObject.SetActive(false);
				break;
		}

		updateType();
		setDefaultOzPosition();
	}

	private void OnDisable()
	{
		if (region != null)
		{
			region.RegionTriggered -= regionAction;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (!canGetLoot())
			return;

		if (isEmpty)
			return;

		// Marked empty before the reaction runs, so a second contact during the fade animation is
		// ignored.
		isEmpty = true;
		allCollectedLootsList.Add(this);
		gotLoot();
		StartCoroutine(activeLootFx());

		// The pickup rises 2.5 units over 0.85 seconds, and on completion destroyObject
		// deactivates it.
		Vector3 toPos = new Vector3(lootTransform.position.x, lootTransform.position.y + 2.5f, lootTransform.position.z);

		// The colour fade is only started for a sprite that is still visible.
		if (icon.color.a > 0.001f)
		{
			icon.DOColor(ColorPresets.TRANSPARENT, lootAnimationTime).SetEase(Ease.Linear);
		}
		if (glow.color.a > 0.001f)
		{
			glow.DOColor(ColorPresets.TRANSPARENT, lootAnimationTime).SetEase(Ease.Linear);
		}
		lootTransform.DOMove(toPos, lootAnimationTime).SetEase(Ease.Linear).OnComplete(destroyObject);
	}

	private IEnumerator activeLootFx()
	{
		AudioManager.PlayLootFx(lootTypeCash);
		yield return null;
	}

	protected virtual void OnBecameVisible()
	{
		lootOnFocus = true;
	}

	protected virtual void OnBecameInvisible()
	{
		lootOnFocus = false;
	}

	/// <summary>
	/// Draws the same box that GenerateVisibilityCollider builds, but only for batteries.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (lootTypeCash == LootType.Battary)
		{
			Gizmos.DrawWireCube(
				new Vector3(transform.position.x - indicationDistanceX * CarBlackBox.METRIC_COEFF / 2, transform.position.y + (indicationDistanceMaxY - indicationDistanceMinY) * CarBlackBox.METRIC_COEFF / 2),
				new Vector3(indicationDistanceX * CarBlackBox.METRIC_COEFF, (indicationDistanceMaxY + indicationDistanceMinY) * CarBlackBox.METRIC_COEFF));
		}
	}


	//Private methods....

	private void regionAction(bool isActive)
	{
		// Region changes are ignored once the pickup has been collected.
		if (!isEmpty)
		{
			regionIsActive = isActive;
		}
	}

	/// <summary>
	/// Fills energy to energyRealLimit, counts the pickup, and reports its region as inactive.
	/// </summary>
	private void battaryReaction()
	{
		GameController.needActiveSplashEnd = false;
		CoreData.CurrentLevel.energy = CoreData.CurrentLevel.energyRealLimit;
		CoreData.CurrentLevel.totalJerrycansCollected += 1;
		regionIsActive = false;
	}

	private void dropBoxReaction()
	{
		if (!canGetLoot())
			return;

		// The cast truncates, so CoeffCoins 1.25 with 10 coins gives 12. A doubling event then
		// makes it 24.
		int coins = (int)(CoeffCoins * CoreDataShop.CoinsInDropBox);
		if (isLootsDoubled())
		{
			coins *= 2;
		}

		CoreData.CurrentLevel.addCoin(coins);
		CoreData.CurrentLevel.totalCoinsCollected += coins;
		CoreData.CurrentLevel.countOfBox += 1;

		coinsCoutMesh.gameObject.SetActive(true);
		// Shows "+N" and swaps the icon to the Money00 sprite.
		coinsCoutMesh.text = "+" + TextFormatter.FormatNumber(coins);
		coinsCoutMesh.Commit();
		icon.SetSprite((int)LootType.Money00);
	}

	private void addCoinsForMoneyLoot()
	{
		if (!canGetLoot())
			return;

		// Money types with no entry in LootCoins grant nothing.
		if (!CoreDataShop.LootCoins.ContainsKey(lootTypeCash))
			return;

		int coins = (int)(CoeffCoins * CoreDataShop.LootCoins[lootTypeCash]);
		if (isLootsDoubled())
		{
			coins *= 2;
		}

		CoreData.CurrentLevel.addCoin(coins);
		CoreData.CurrentLevel.totalCoinsCollected += coins;
	}

	/// <summary>
	/// True only while an active game event targets Loots with the DoubleCount type.
	/// </summary>
	private static bool isLootsDoubled()
	{
		if (!GameEventsData.SomeGameEventIsActive)
			return false;

		GameEvent gameEvent = GameEventsData.ActiveGameEvent;
		return gameEvent.CurrentEventTarget == GameEvent.EventTarget.Loots && gameEvent.CurrentEventType == GameEvent.EventType.DoubleCount;
	}

	private void pumpkinReaction()
	{
		if (!canGetLoot())
			return;

		if (CoreData.gameMode.Id != CoreData.GameModeId.SpecialEvent)
			return;

		SpecialLoot specialLoot = CoreData.CurrentLevel.SpecialEvent.Loot;
		showSpecialLoot(specialLoot, (int)LootType.Pumpkin);
	}

	private void tokenReaction()
	{
		if (!canGetLoot())
			return;

		SpecialLoot specialLoot = CoreDataShop.Xmas2016EventItem.Loot;
		showSpecialLoot(specialLoot, (int)LootType.Token);
	}

	/// <summary>
	/// Records the id as found, then shows progress as found/needed (for example "3/10"), with the
	/// text shifted left.
	/// </summary>
	private void showSpecialLoot(SpecialLoot specialLoot, int spriteId)
	{
		specialLoot.SetLootFounded(id);

		coinsCoutMesh.gameObject.SetActive(true);
		coinsCoutMesh.transform.localPosition = new Vector3(-1.13f, 0f, coinsCoutMesh.transform.localPosition.z);
		coinsCoutMesh.text = specialLoot.SpecialLootsFounded + "/" + specialLoot.SpecialLootNeeded;
		coinsCoutMesh.Commit();
		icon.SetSprite(spriteId);
	}

	/// <summary>
	/// Loot is blocked while disabled globally, or while in the main menu or restart states.
	/// </summary>
	private static bool canGetLoot()
	{
		return EnableLoot && CoreData.gameState != CoreData.GameState.mainMenu && CoreData.gameState != CoreData.GameState.restart;
	}


	//Public static methods....

	public static void ActivateLootsOfType(LootType _lootType)
	{
		// The loop iterates the original list and removes from this copy, so the collection is
		// never modified while it is enumerated. Restored loots leave the list; the others remain.
		List<BaseLoot> restLoots = new List<BaseLoot>(allCollectedLootsList);

		foreach (BaseLoot loot in allCollectedLootsList)
		{
			if (loot.lootType == _lootType)
			{
				restLoots.Remove(loot);
				loot.isEmpty = false;
				loot.gameObject.SetActive(true);
				loot.lootTransform.position = loot.startPos;
				loot.icon.color = loot.iconStartColor;
				loot.glow.color = loot.glowStartColor;
			}
		}

		allCollectedLootsList = restLoots;
	}
}

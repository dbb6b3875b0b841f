/*
 * A checkpoint that, on its first contact during a running game, raises OnCheckpointCompleted,
 * lights its lamp, floats and fades its label, and plays a sound. It also gives the rover's
 * restart position and the crystal price of resuming from it. That price comes from the distance
 * between the restart point and the car container, rounded up to 50-metre blocks.
 */
using DG.Tweening;
using RC;
using RC.Level;
using UnityEngine;

/// <summary>
/// Serializable so Unity can store and edit it inline in the CheckPoint inspector.
/// </summary>
[System.Serializable]
public class CheckpointSettings
{
	public float gizmoHeight;
	public float gizmoWidth;
	public Transform gizmoCenter;

	public Color gizmoColor;

	public int lastTimePointIndex;

	public float energy;
	public float energyLimit;
	public float energyRealLimit;

	public float mileage;
	public float totalDistanceTravelled;

	public float recordMileage;
	public float oldRecordMileage;

	public float progress;

	public bool turboIsActivated;

	public bool anyPartWasBroken;

	public bool alreadyActiveVideo;

	public bool cabinRoofIsAlive;

	public RC.Level.LevelParam levelParam = new LevelParam();
}





public class CheckPoint : MonoBehaviour
{
	//Static fields....

	[HideInInspector]
	public static float CoeffCoins = 1f;

	//Events....
	public delegate void CheckPointAction(CheckPoint ckeckPoint);

	public static event CheckPointAction OnCheckpointCompleted = delegate { };


    //Instance fields....
	
	[SerializeField]
	protected tk2dSprite checkPointLamp;

	[SerializeField]
	protected tk2dTextMesh ckeckPointTextMesh;

	[SerializeField]
	public CheckpointSettings checkpointSettings;
	
	/// <summary>
	/// Multiplies the coin price, so each extra try costs proportionally more.
	/// </summary>
	[SerializeField]
	public int countOfTry = 1;
	
	/// <summary>
	/// The rover restarts this far below gizmoCenter.
	/// </summary>
	[SerializeField]
	private float yPosCoeff = 1f;
	
	private bool wasTriggered;

	/// <summary>
	/// Reset to null in Start.
	/// </summary>
	public static CheckPoint LastTakenCheckpoint = null;


	//Constants.

	private const float textAnimationTime = 1.5f;
	private const float ozDefPosition = 1;
	private const int minCrystalsCount = 1;
	

	//Property styled members.
	
	private Transform objectTransformCache;

	protected Transform objectTransform
	{
		get
		{
			if (objectTransformCache == null)
			{
				objectTransformCache = this.gameObject.transform;
			}
			return this.objectTransformCache;
		}
		set
		{
			this.objectTransformCache = value;
		}
	}

	public Vector3 RoverStartPosition()
	{
		return new Vector3(checkpointSettings.gizmoCenter.position.x, checkpointSettings.gizmoCenter.position.y - yPosCoeff, checkpointSettings.gizmoCenter.position.z);
	}

	public float CheckPointDistance()
	{
		// Gives the distance in metres from the car container to the restart point; the value is
		// positive when the checkpoint is ahead.
		return (RoverStartPosition().x - GameController.carContainerTransform.position.x) / CarBlackBox.METRIC_COEFF;
	}


	/// <summary>
	/// For example, 120 m gives ceil(2.4) = 3 blocks, which is 150 coins. With a coefficient of 100
	/// that is 1 crystal and a remainder of 50, which does not round up. Level 19 is free, and any
	/// other level costs at least 1 crystal.
	/// </summary>
	public int PriceInCrystalsOfCheckpoint()
	{
		if (CoreData.CurrentLevel.levelID == 19)
		{
			return 0;
		}
		int price = priceOfCheckpoint();
		float restOfPrice = (price % CoreData.COINS_TO_CRYSTAL_COEF);
		price /= CoreData.COINS_TO_CRYSTAL_COEF;
		if (restOfPrice > CoreData.COINS_TO_CRYSTAL_COEF / 2)
			price += 1;
		return Mathf.Max(price, minCrystalsCount);
	}


    //Methods....
    private void Start()
	{
		LastTakenCheckpoint = null;

		ckeckPointTextMesh.color = ColorPresets.TRANSPARENT;
		setDefaultOzPosition();
    }
    
    	
	protected void setDefaultOzPosition()
	{
		if (objectTransform.localPosition.z != ozDefPosition)
		{
			objectTransform.localPosition =  new Vector3(objectTransform.localPosition.x, objectTransform.localPosition.y, ozDefPosition);
		}
	}


	/// <summary>
	/// Both entry and ongoing collision call the same handler; wasTriggered makes it act only once.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		triggerActionStart();
	}
   
	void OnCollisionStay2D(Collision2D coll)
	{
		triggerActionStart();
	}

    private void triggerActionStart()
    {
	    if (wasTriggered)
		    return;
	    
	    if (CoreData.gameState == CoreData.GameState.finish)
		    return;
	    
	    // Only the running and returnToGame states can complete a checkpoint.
	    if (CoreData.gameState != CoreData.GameState.gameRuning && CoreData.gameState != CoreData.GameState.returnToGame)
		    return;

	    wasTriggered = true;
	    
	    // Raised before the visual effects, and only on the first qualifying contact.
	    OnCheckpointCompleted(this);
	    
      	ckeckPointTextMesh.color = ColorPresets.NORMAL;

        Vector3 toPos = new Vector3(ckeckPointTextMesh.transform.position.x, ckeckPointTextMesh.transform.position.y + 2.5f, ckeckPointTextMesh.transform.position.z);

        ckeckPointTextMesh.DOColor(ColorPresets.TRANSPARENT, textAnimationTime).SetEase(Ease.Linear);
        ckeckPointTextMesh.transform.DOMove(toPos, textAnimationTime).SetEase(Ease.Linear);
        checkPointLamp.gameObject.SetActive(true);
        RC.AudioManager.PlayFx(RC.AudioManager.ClipNameID.Loot_checkpoint);
    }


    //Private methods....
    int priceOfCheckpoint()
    {
		float checkPointDistance = CheckPointDistance();
	    
		// Ceil turns any partial block into a full one, so 101 m counts as 3 blocks.
		int fiftyMetreBlocks = (int) Mathf.Ceil(checkPointDistance / 50);

		return fiftyMetreBlocks * 50 * countOfTry;

    }

    void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(checkpointSettings.gizmoCenter.position, new Vector3(checkpointSettings.gizmoWidth, checkpointSettings.gizmoHeight, 1));
	}


}

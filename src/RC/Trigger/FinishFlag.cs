/*
 * Marks the level end. On Start it records the level length from its x position and notifies the
 * game mode. On its first qualifying contact it switches the game state to finish and plays the
 * pointer animation. Awake stores the object in the cache that Instance reads.
 */
using UnityEngine;
using RC.Level;
using RC;
using RC.Awards;
using RC.EventsMgmt;
using RC.Ui;
using RC2;

namespace RC.Trigger
{
	public class FinishFlag : MonoBehaviour
	{
		//Static fields....
		private static FinishFlag instanceCache;
	
		//Instance fields....
	    
		[SerializeField]
		private PointerFinishAnimationController pointerFinishAnimationController;
		
		private bool wasTriggered;
		
		//Constants.
		private const float ozDefPosition = 1;
		
	
		//Property styled members.	
		private Transform objectTransformCache;

		protected Transform objectTransform
		{
			get
			{
				if (objectTransformCache == null)
				{
					objectTransformCache = gameObject.transform;
				}
				return objectTransformCache;
			}
			set
			{
				objectTransformCache = value;
			}
		}
	
	
		public static FinishFlag Instance
		{
			get
			{
				return RC2Utill.GetInstance(ref instanceCache);
			}
		}

		private void Awake()
		{
			instanceCache = this;
		}

		private void Start()
		{
			setDefaultOzPosition();

			if(CoreData.CurrentLevel != null)
			{
				// Local x is converted to metres through METRIC_COEFF; this step is skipped when
				// no level is loaded.
				CoreData.CurrentLevel.maxLevelLenght = transform.localPosition.x / CarBlackBox.METRIC_COEFF;
			}
			
			CoreData.gameMode.OnFinishFlag();
		}
   
   
        
		protected void setDefaultOzPosition()
		{
			if (objectTransform.localPosition.z != ozDefPosition)
			{
				objectTransform.localPosition =  new Vector3(objectTransform.localPosition.x, objectTransform.localPosition.y, ozDefPosition);
			}
		}
        
		void OnTriggerEnter2D()
		{
			triggerActionStart();
		}
   
		void OnCollisionStay2D()
		{
			triggerActionStart();
		}

		private void triggerActionStart()
		{
			if (wasTriggered)
			{
				return;
			}
			
			// With empty fuel the flag still finishes the level, by first switching to
			// returnToGame, unless a splash is open. Any other non-running state ignores the
			// contact.
			if (CoreData.gameState != CoreData.GameState.gameRuning)
			{
				if (CoreData.gameState == CoreData.GameState.fuelEmpty)
				{
					if (!SplashController.Instance.HasOpenedSplases)
					{
						CoreData.gameState = CoreData.GameState.returnToGame;
					}
					else
					{
						return;
					}
				}
				else
				{
					return;
				}
			}

			// By this point the state can only be gameRuning or returnToGame, so the finish is
			// applied and further contacts are blocked.
			if (CoreData.gameState != CoreData.GameState.finish)
			{
				if (CoreData.gameState == CoreData.GameState.gameRuning || CoreData.gameState == CoreData.GameState.returnToGame)
				{
					CoreData.gameState = CoreData.GameState.finish;
					wasTriggered = true;

					pointerFinishAnimationController.Play();
				}
					
			}
		}
	}
}

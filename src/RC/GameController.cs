using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// Runs the level: holds the car container, starts the level's stopwatch, keeps the level's state
    /// in each checkpoint taken and shows the level-end splash when a run ends.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Set when a run ends; a battery or a rewarded video clears it, and the level-end splash is
        /// then not shown.
        /// </summary>
        public static bool needActiveSplashEnd;
        public static Transform carContainerTransform;

        static GameController instance;

        [SerializeField]
        Transform carContainer;
        const float levelEndDelay = 2f;

        CoreData.GameState lastState;
        Coroutine waitingLevelEnd;

        public static GameController Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
            carContainerTransform = carContainer;
            lastState = CoreData.gameState;
        }

        /// <summary>
        /// The level's time starts with the scene.
        /// </summary>
        void Start()
        {
            GlobalTimeCounter.StartStopwatch("LevelStopwatch");
        }

        void OnEnable()
        {
            CheckPoint.OnCheckpointCompleted += checkpointCompleted;
        }

        void OnDisable()
        {
            CheckPoint.OnCheckpointCompleted -= checkpointCompleted;
        }

        void Update()
        {
            if (lastState == CoreData.gameState) {
                return;
            }
            lastState = CoreData.gameState;
            if (lastState == CoreData.GameState.fuelEmpty || lastState == CoreData.GameState.pilotDown || lastState == CoreData.GameState.criticalAltitude) {
                needActiveSplashEnd = true;
                if (waitingLevelEnd != null) {
                    StopCoroutine(waitingLevelEnd);
                }
                waitingLevelEnd = StartCoroutine(waitLevelEnd());
            }
        }

        IEnumerator waitLevelEnd()
        {
            yield return new WaitForSeconds(levelEndDelay);
            if (needActiveSplashEnd) {
                needActiveSplashEnd = false;
                yield return showSplashLevelEnd();
            }
        }

        /// <summary>
        /// Opens the level-end splash once no other splash is open.
        /// </summary>
        public IEnumerator showSplashLevelEnd()
        {
            while (SplashController.Instance.HasOpenedSplases) {
                yield return null;
            }
            SplashController.Instance.splashLevelEnded.OpenSplash();
        }

        /// <summary>
        /// Keeps what a restart from this checkpoint restores.
        /// </summary>
        void checkpointCompleted(CheckPoint checkPoint)
        {
            var level = CoreData.CurrentLevel;
            CheckpointSettings settings = checkPoint.checkpointSettings;
            settings.energy = level.energy;
            settings.energyLimit = level.energyLimit;
            settings.energyRealLimit = level.energyRealLimit;
            settings.turboIsActivated = level.turboIsActivated;
            settings.anyPartWasBroken = level.anyPartWasBroken;
            settings.cabinRoofIsAlive = RoofJoint.EnableRoofJoint;
            settings.mileage = level.mileage;
            settings.progress = level.progress;
            settings.totalDistanceTravelled = level.totalDistanceTravelled;
            settings.lastTimePointIndex = level.RealTimePoint.Count;
            RoverImpact.checkPointSavedcountOfActivePart = new Dictionary<CoreDataShop.PartType, int>(RoverImpact.countOfActivePart);
            CheckPoint.LastTakenCheckpoint = checkPoint;
        }
    }
}

/*
 * Every physics step, a MonoBehaviour on the rover cabin samples its transform and rigidbody and
 * publishes telemetry (position, tilt, mileage, speed, altitude, velocity) through static
 * properties whose setters raise change actions. Parts report contacts through UpdateCollision and
 * DeleteCollision into a static per-part dictionary. While the game runs, visualizeCollision reads
 * that dictionary to decide whether the rover is airborne, and calculateFlightTime times flights
 * from it. Level values on CoreData.CurrentLevel (mileage, distance, altitude, flight records,
 * time points) are updated from these samples. Energy events from the level switch the game
 * between fuel-empty and running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RC;

public class CarBlackBox : MonoBehaviour
{
    public static float TopCriticalAltitude = 30;
    public static float BottomCriticalAltitude = -20;
    /// <summary>
    /// Tolerance for float comparisons against level values, and the test for whether
    /// startFlightTime is still unset at 0.
    /// </summary>
    public static readonly float EPSILON = 0.001f;
    /// <summary>
    /// World units are divided by this to get game distance: a cabin at x = 40 gives a mileage of
    /// 20.
    /// </summary>
    public static readonly float METRIC_COEFF = 2f;
    /// <summary>
    /// X-based mileage from the previous step. Outside Tournament mode it is clamped to the level
    /// length.
    /// </summary>
    private float realMileage;
    private float realVectorMileage;
    /// <summary>
    /// Index of the current 100-unit mileage segment: a mileage of 250 gives segment 2.
    /// </summary>
    private int mileageIndexer;

    private static Rigidbody2D _roverRigidbody2D;

    private Transform cabinTransformCache;
    public static Vector3 cabinTransformPosition;

    /// <summary>
    /// Cabin position from the previous step in metric units, which calculateSpeed reads. It is
    /// static so ClearAllStats and ResetPrevCabinPosition can re-base it.
    /// </summary>
    public static float previousMileageX = 0;
    public static float previousMileageY = 0;

    /// <summary>
    /// Becomes true once any qualifying contact is seen, and stays true until ClearAllStats. Flight
    /// timing is skipped until then.
    /// </summary>
    private static bool haveOneCollision = false;
    /// <summary>
    /// Time.time at takeoff. A value of 0 means no flight is in progress.
    /// </summary>
    private static float startFlightTime = 0f;
    private static float flightTimeCache = default(float);

    /// <summary>
    /// Keeps the latest stored contact for each part ID, one entry per part, overwritten on each
    /// update.
    /// </summary>
    private static Dictionary<int, ContactPoint2D> collisionsOfParts = new Dictionary<int, ContactPoint2D>();

    /// <summary>
    /// Recomputed on every running step by visualizeCollision. It is true when no stored contact
    /// qualifies, meaning the rover is airborne.
    /// </summary>
    public static bool noCollisions = false;

    /// <summary>
    /// Minimum flight length in seconds that counts toward flight records. Awake copies it into
    /// flyRewardDelayStatic.
    /// </summary>
    [SerializeField]
    private float flyRewardDelay = 0.5f;

    /// <summary>
    /// Last segment for which a time point was handled. It starts at -1 so segment 0 is handled on
    /// the first step.
    /// </summary>
    private int timePointindexer = -1;

    /// <summary>
    /// Raised on every running step while a qualifying contact is stored, not only when a contact
    /// begins.
    /// </summary>
    public static Action NewCollizionStarted = delegate { };
    public static Action<float> MileageChangeAction = delegate { };

    public static Rigidbody2D roverRigidbody2D {
        get { return _roverRigidbody2D; }
        set { _roverRigidbody2D = value; }
    }

    /// <summary>
    /// Smoothed speed. The setter raises speedWasChanged on every step, even when the value is
    /// unchanged.
    /// </summary>
    public static float speed {
        get { return speedCache; }
        set {
            speedCache = value;
            speedWasChanged();
        }
    }
    public static Action speedWasChanged = delegate { };
    private static float speedCache = 0f;

    public static Vector3 speedVector {
        get { return speedVectorCache; }
        set { speedVectorCache = value; }
    }
    private static Vector3 speedVectorCache = Vector3.zero;

    /// <summary>
    /// Unsmoothed speed for the last physics step, signed by horizontal direction.
    /// </summary>
    public static float exactSpeed {
        get { return exactSpeedCache; }
        set {
            exactSpeedCache = value;
            exactSpeedWasChanged();
        }
    }
    public static Action exactSpeedWasChanged = delegate { };
    private static float exactSpeedCache = 0f;

    public static Quaternion tilt {
        get { return tiltCache; }
        set {
            tiltCache = value;
            tiltWasChanged();
        }
    }
    public static Action tiltWasChanged = delegate { };
    private static Quaternion tiltCache = default(Quaternion);

    public static float altitude {
        get { return altitudeCache; }
        set {
            altitudeCache = value;
            altitudeWasChanged();
        }
    }
    public static Action altitudeWasChanged = delegate { };
    private static float altitudeCache = 0f;

    /// <summary>
    /// Caches this object's own transform on first access.
    /// </summary>
    private Transform cabinTransform {
        get {
            if (cabinTransformCache == null) {
                cabinTransformCache = gameObject.transform;
            }
            return cabinTransformCache;
        }
        set { cabinTransformCache = value; }
    }

    public static float flightTime {
        get { return flightTimeCache; }
        set {
            flightTimeCache = value;
            flightTimeWasChanged();
        }
    }
    public static Action flightTimeWasChanged = delegate { };

    /// <summary>
    /// Static copy so the static calculateFlightTime can read the serialized delay. The last Awake
    /// to run decides the value.
    /// </summary>
    private static float flyRewardDelayStatic = 0.5f;
    public static float FlyRewardDelay { get { return flyRewardDelayStatic; } }

    /// <summary>
    /// Clears the static contacts so a later rover does not start with stale ones. It also removes
    /// the handlers added in Start.
    /// </summary>
    private void OnDestroy() {
        clearAllCollisions();

        CoreData.CurrentLevel.energyIsEmpty -= energyIsEmptyAction;
        CoreData.CurrentLevel.energyWasChanged -= energyChangedAction;
    }

    private void Awake() {
        roverRigidbody2D = cabinTransform.GetComponent<Rigidbody2D>();
        flyRewardDelayStatic = flyRewardDelay;
    }

    private void Start() {
        CoreData.CurrentLevel.energyIsEmpty += energyIsEmptyAction;
        CoreData.CurrentLevel.energyWasChanged += energyChangedAction;

        AudioManager.StartControlFxAudio();
    }

    /// <summary>
    /// Order matters: calculatePos must run before calculateSpeed, which reads
    /// cabinTransformPosition. calculateRealMileage updates CurrentLevel.mileage, which
    /// calculateRealTime then reads.
    /// </summary>
    private void FixedUpdate() {
        calculatePos();
        calculateTilt();
        calculateRealMileage();
        calculateRealTime();
        calculateSpeed();
        calculateAltitude();
        calculateSpeedVector();

        if (CoreData.gameState == CoreData.GameState.gameRuning) {
            visualizeCollision();
        }
    }

    /// <summary>
    /// Writes the backing fields directly, so no change actions fire. The contact dictionary and
    /// realMileage are left as they are. With the previous position at 0, the first speed sample is
    /// measured from the world origin unless ResetPrevCabinPosition runs.
    /// </summary>
    public static void ClearAllStats() {
        speedCache = 0f;
        exactSpeedCache = 0f;
        tiltCache = default(Quaternion);
        altitudeCache = 0f;
        flightTimeCache = 0f;

        startFlightTime = 0f;
        haveOneCollision = false;

        previousMileageX = 0f;
        previousMileageY = 0f;
    }

    /// <summary>
    /// Re-bases the speed reference on the position last sampled by calculatePos, so the next speed
    /// sample does not span a teleport.
    /// </summary>
    public static void ResetPrevCabinPosition() {
        previousMileageX = cabinTransformPosition.x / METRIC_COEFF;
        previousMileageY = cabinTransformPosition.y / METRIC_COEFF;
    }

    /// <summary>
    /// Handles every contact in the collision. A later qualifying contact overwrites an earlier one
    /// for the same part, so the last one is kept.
    /// </summary>
    public static void UpdateCollision(Collision2D collision, int partID) {
        foreach (ContactPoint2D point in collision.contacts) {
            // The flag is set unless the contact is both on layer 11 and against a collider tagged
            // Hero.
            if (point.otherCollider.gameObject.layer != 11 || !(point.collider.tag == TagPresets.Hero)) {
                haveOneCollision = true;
            }
            // Contacts with no other collider, on layer 13, or against the Hero are not stored, so
            // they never keep the rover grounded.
            if (point.otherCollider == null||  point.otherCollider.gameObject.layer == 13 || point.collider.tag == TagPresets.Hero) {
                continue;
            }
            collisionsOfParts[partID] = point;
        }
    }

    /// <summary>
    /// Removing an ID that is not present does nothing.
    /// </summary>
    public static void DeleteCollision(int partID) {
        if (collisionsOfParts.ContainsKey(partID)) {
            collisionsOfParts.Remove(partID);
        }
    }

    /// <summary>
    /// Checks the stored contacts again with the same filters as UpdateCollision and stops at the
    /// first one that qualifies. Then, once any collision has happened, it advances flight timing.
    /// </summary>
    private static void visualizeCollision() {
        noCollisions = true;

        foreach (var item in collisionsOfParts) {
            ContactPoint2D point = item.Value;
            if (point.otherCollider == null) {
                continue;
            }
            if (item.Value.otherCollider.gameObject.layer == 13 || item.Value.collider.tag == TagPresets.Hero) {
                continue;
            }
            noCollisions = false;

            {
                NewCollizionStarted();
            }

            if (RC.UI.SplashDevMenu.isLogDebugInfo) {
                Debug.DrawRay(item.Value.point, (Vector3) item.Value.normal + new Vector3(7, 7, 7), Color.cyan);
            }
            break;
        }

        if (haveOneCollision) {
            calculateFlightTime();
        }
    }

    private static void clearAllCollisions() {
        collisionsOfParts.Clear();
    }

    /// <summary>
    /// Runs three phases on each call. Takeoff records the start time. Landing rounds the flight to
    /// 0.1 s and records it. Mid-air updates flightTime live.
    /// </summary>
    private static void calculateFlightTime() {
        // Takeoff is the first airborne step with no flight in progress. In that same call the
        // mid-air phase sees a duration of 0.
        if (noCollisions && Math.Abs(startFlightTime) < EPSILON) {
            startFlightTime = Time.time;
        }

        // On landing the flight length is rounded to 0.1 s; if it reaches the delay, the level
        // keeps the longer of the old and new flight and adds the new one to the total.
        if (!noCollisions && Math.Abs(startFlightTime) > EPSILON) {
            // Example: takeoff at 10.0 and landing at 10.73 give 0.7. That meets a delay of 0.5,
            // so it is recorded.
            float flightDuration = (float) Math.Round(Mathf.Abs(startFlightTime - Time.time), 1);
            if (flightDuration >= flyRewardDelayStatic) {
                CoreData.CurrentLevel.flightTime = (CoreData.CurrentLevel.flightTime > flightDuration) ? CoreData.CurrentLevel.flightTime : flightDuration;
                CoreData.CurrentLevel.totalFlyTime += flightDuration;
            }
            // Landing always ends the flight, even when it was too short to count.
            startFlightTime = 0;
        }

        // Example: still airborne at 10.46 gives 0.5 after rounding, which meets the delay, so
        // flightTime becomes 0.5.
        if (noCollisions && Math.Abs(startFlightTime) > EPSILON) {
            float flightDuration = (float) Math.Round(Mathf.Abs(startFlightTime - Time.time), 1);
            if (flightDuration >= flyRewardDelayStatic) {
                flightTime = flightDuration;
            }
        }
    }

    /// <summary>
    /// While the state is fuelEmpty, neither mileage accumulation nor visualizeCollision runs,
    /// because both require gameRuning.
    /// </summary>
    private void energyIsEmptyAction(object sender, System.EventArgs e) {
        CoreData.gameState = CoreData.GameState.fuelEmpty;
        AudioManager.StopControlFxAudio();
    }
    /// <summary>
    /// Resumes only from fuelEmpty and only once energy is above zero.
    /// </summary>
    void energyChangedAction(object sender, System.EventArgs e) {
        if (CoreData.gameState == CoreData.GameState.fuelEmpty && CoreData.CurrentLevel.energy > 0f) {
            CoreData.gameState = CoreData.GameState.gameRuning;
            AudioManager.StartControlFxAudio();
        }
    }

    void calculateTilt() {
        tilt = cabinTransform.rotation;
    }

    void calculatePos() {
        cabinTransformPosition = cabinTransform.position;
    }

    /// <summary>
    /// Straight-line distance from the world origin in metric units: a world position of (6, 8)
    /// gives (3, 4), so 5.
    /// </summary>
    void calculateVectorMileage() {
        realVectorMileage = (float) Math.Sqrt(cabinTransform.position.x / METRIC_COEFF * (cabinTransform.position.x / METRIC_COEFF) + cabinTransform.position.y / METRIC_COEFF * (cabinTransform.position.y / METRIC_COEFF));
        if (Math.Abs(CoreData.CurrentLevel.mileageVector - realVectorMileage) > EPSILON) {
            CoreData.CurrentLevel.mileageVector = realVectorMileage;
        }
    }

    /// <summary>
    /// Altitude in metric units, copied to the level only when it differs by more than EPSILON.
    /// </summary>
    void calculateAltitude() {
        altitude = cabinTransform.position.y / METRIC_COEFF;
        if (Math.Abs(CoreData.CurrentLevel.altitude - altitude) > EPSILON) {
            CoreData.CurrentLevel.altitude = altitude;
        }
    }

    void calculateRealMileage() {
        float lastMileage = realMileage;
        realMileage = cabinTransform.position.x / METRIC_COEFF;
        if (CoreData.gameMode != CoreData.GameModes.Tournament && realMileage >= CoreData.CurrentLevel.maxLevelLenght) {
            realMileage = CoreData.CurrentLevel.maxLevelLenght;
        }

        lastMileage = realMileage - lastMileage;

        // Level mileage only grows: moving backwards never reduces it. Example: with level mileage
        // 50 and real mileage 52.5, total distance gains 2.5 and mileage becomes 52.5.
        if (Math.Abs(CoreData.CurrentLevel.mileage - realMileage) > EPSILON && CoreData.CurrentLevel.mileage < realMileage && CoreData.gameState == CoreData.GameState.gameRuning) {
            CoreData.CurrentLevel.totalDistanceTravelled += realMileage - CoreData.CurrentLevel.mileage;
            CoreData.CurrentLevel.mileage = realMileage;
        }
        // Raised on every step with the possibly clamped mileage, whatever the game state.
        MileageChangeAction(realMileage);
    }

    void calculateRealTime() {
        // Jumping several segments at once handles only the newest one, so the skipped segments
        // get no time point.
        mileageIndexer = (int) (CoreData.CurrentLevel.mileage / 100);
        if (timePointindexer < mileageIndexer) {
            timePointindexer = mileageIndexer;
            // The value -1 marks "no reading". The segment still counts as handled when the
            // stopwatch is disabled or returns a negative time.
            double timeInPoint = -1;
            if (GlobalTimeCounter.IsStopwatchEnabled("LevelStopwatch")) {
                timeInPoint = GlobalTimeCounter.GetTimeOfStopwatch("LevelStopwatch");
            }
            if (timeInPoint >= 0) {
                if (RC.UI.SplashDevMenu.isLogDebugInfo) {
                    Debug.Log("CarlackBox.calculateRealTime : timeInPoint " + timeInPoint);
                }
                CoreData.CurrentLevel.RealTimePoint.Add(timeInPoint);
                CoreData.CurrentLevel.RealTimePointWasChanged();
            }
        }
    }

    /// <summary>
    /// Displacement per step in metric units divided by fixedDeltaTime gives units per second, and
    /// multiplying by 3.6 gives a per-hour figure. Example: 0.2 units moved in 0.02 s gives 10, so
    /// 36.
    /// </summary>
    void calculateSpeed() {
        float metricX = cabinTransformPosition.x / METRIC_COEFF - previousMileageX;
        float metricY = cabinTransformPosition.y / METRIC_COEFF - previousMileageY;
        float vectorSpeed = (float) Math.Sqrt(metricX * metricX + metricY * metricY);

        // Moving left makes the speed negative.
        float directionModifier = (metricX < 0) ? -1 : 1;

        exactSpeed = (vectorSpeed / Time.fixedDeltaTime) * 3.6f * directionModifier;
        // Lerp with t = fixedDeltaTime moves the shown speed 2% of the way toward exactSpeed per
        // step at 0.02 s.
        speed = Mathf.Lerp(speed, (float) Math.Round(exactSpeed, 5), Time.fixedDeltaTime);
        previousMileageX = cabinTransformPosition.x / METRIC_COEFF;
        previousMileageY = cabinTransformPosition.y / METRIC_COEFF;
    }

    private void calculateSpeedVector() {
        // Raw rigidbody velocity in world units, not divided by METRIC_COEFF.
        speedVector = roverRigidbody2D.velocity;
    }
}

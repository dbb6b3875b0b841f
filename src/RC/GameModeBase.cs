using RC.GameMode;
using RC.Trigger;

namespace RC
{
    /// <summary>
    /// What sets the game modes apart (CoreData.gameMode is one of CoreData.GameModes).
    /// </summary>
    public class GameModeBase
    {
        private readonly bool hasFinish;

        protected GameModeBase(CoreData.GameModeId id, bool savable, bool canChangeCockpit, bool hasFinish, IDataOfGameMode data)
        {
            Id = id;
            Savable = savable;
            CanChangeCockpit = canChangeCockpit;
            this.hasFinish = hasFinish;
            Data = data;
        }

        public CoreData.GameModeId Id { get; private set; }

        /// <summary> Whether the level's records are saved. </summary>
        public bool Savable { get; private set; }

        /// <summary> Whether the player's cockpit is used, rather than the mode's own rover. </summary>
        public bool CanChangeCockpit { get; private set; }

        /// <summary> The attempts of the mode; null for a mode without attempts. </summary>
        public IDataOfGameMode Data { get; private set; }

        /// <summary> The level has a finish flag: a mode that plays for distance only hides it. </summary>
        public void OnFinishFlag()
        {
            if (!hasFinish)
                FinishFlag.Instance.gameObject.SetActive(false);
        }

        /// <summary> The run goes on from a checkpoint: the level's records so far are saved first. </summary>
        public void ReturnToGame()
        {
            CoreDataSaver.SaveCurrentLevel();
        }
    }
}

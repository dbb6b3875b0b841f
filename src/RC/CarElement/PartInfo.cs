using System;

namespace RC.CarElement
{
    /// <summary>
    /// What a rover part is.
    /// </summary>
    [Serializable]
    public class PartInfo
    {
        public CoreDataShop.PartType Type;
    }
}

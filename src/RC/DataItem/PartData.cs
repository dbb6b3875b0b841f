namespace RC.DataItem
{
    /// <summary>
    /// A rover part of the shop's catalogue (value of CoreDataShop.AllParts).
    /// </summary>
    public class PartData
    {
        public PartData(CoreDataShop.PartType type, string localizationCodeName, int iconForMenuID)
        {
            Type = type;
            LocalizationCodeName = localizationCodeName;
            IconForMenuID = iconForMenuID;
        }

        public CoreDataShop.PartType Type;
        public string LocalizationCodeName;
        public int IconForMenuID;
    }
}

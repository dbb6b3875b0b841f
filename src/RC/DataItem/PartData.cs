namespace RC.DataItem
{
    /// <summary>
    /// A rover part of the shop's catalogue (value of CoreDataShop.AllParts).
    /// </summary>
    public class PartData
    {
        public PartData(string localizationCodeName, int iconForMenuID)
        {
            LocalizationCodeName = localizationCodeName;
            IconForMenuID = iconForMenuID;
        }

        public string LocalizationCodeName;
        public int IconForMenuID;
    }
}

using RC;

/// <summary>
/// An equipment item of the shop's catalogue with its name (value of CoreDataShop.AllEquipComplect).
/// </summary>
public class EquipComplect : RC.DataItem.EquipmentData
{
    public EquipComplect(int id, string localizationCodeName) : base(id)
    {
        LocalizationCodeName = localizationCodeName;
    }

    public string LocalizationCodeName;
}

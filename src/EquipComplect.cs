using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipComplect : RC.DataItem.EquipmentData
{
    public string LocalizationCodeName;
}


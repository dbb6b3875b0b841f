using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RC
{
    public class ExperienceItem
    {
        public ExperienceItem(int experience) { }
        public ExperienceItem() { }
    }
}


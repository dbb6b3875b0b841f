using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DOE
{
    public interface DOEDataTranslator
    {
        void Translate(DOE.DOEDataProcessor p);
    }
}


using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface IDOEExecutable
{
    DOEAbstractManager Source { get; set; }
}


using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public interface DOEAbstractManager
{
    void DOEStoped(IDOEExecutable executable);
    void DOEStarted(IDOEExecutable executable);
    void ManagerOfDOEExecutableChanged(IDOEExecutable executable);
}


/*
 * Opens and closes an object through two inspector events, keeping it active while the close
 * animations play and deactivating it when they stop. Open and Close set a flag and call execut on
 * the matching event. The inherited count of playing animations falls in DOEStoped, and when it
 * reaches zero the close path deactivates the object or the open path clears its flag.
 */
using UnityEngine;
using UnityEngine.Events;
using RC2;
using DG.Tweening;

public class DOEOpeningClosing : DOEExecutorComponent
{
    [HideInInspector]
    public bool HasOnOpen;

    [HideInInspector]
    public bool HasOnClose;

    [HideInInspector]
    public UnityEvent OnOpen;

    [HideInInspector]
    public UnityEvent OnClose;

    DOEAnimation source;

    bool isClosing = false;
    bool isOpening = false;

    public override int CountOfPlayingDOE
    {
        get
        {
            return countOfPlayingDOECache;
        }
    }

    public bool IsClosing
    {
        get
        {
            return isClosing;
        }
    }

    public bool IsOpening
    {
        get
        {
            return isOpening;
        }
    }

    /// <summary>
    /// Both flags are cleared on disable so a later Open starts a fresh run.
    /// </summary>
    private void OnDisable()
    {
        isOpening = false;
        isClosing = false;
    }

    public void Open()
    {
        // Activation comes first so the open animations can run on an active object; a close asked
        // during the activation stands.
        isClosing = false;
        gameObject.SetActive(true);
        if (isOpening)
        {
            return;
        }

        if (HasOnOpen)
        {
            isOpening = true;
            execut(OnOpen);
        }
    }

    public void Close()
    {
        isOpening = false;
        if (isClosing)
        {
            return;
        }

        if (HasOnClose)
        {
            isClosing = true;
            execut(OnClose);
        }
        else
        {
            // Without close animations the object is hidden at once.
            gameObject.SetActive(false);
        }
    }

    public void ComplateClose()
    {
        // isClosing stays set here; DOEStoped deactivates the object and clears the flag once the
        // count reaches zero.
        if (!isClosing)
        {
            return;
        }

        // Only persistent listeners, the ones set up in the Inspector, are visited; targets that
        // are not DOEAnimation are skipped.
        for (int i = 0; i < OnClose.GetPersistentEventCount(); i++)
        {
            var doer = OnClose.GetPersistentTarget(i) as DOEAnimation;
            if (doer != null)
            {
                doer.DOComplete();
            }
        }
    }

    public void CompleteOpen()
    {
        if (!isOpening)
        {
            return;
        }
        // The flag is cleared before the open animations are completed.
        isOpening = false;

        for (int i = 0; i < OnOpen.GetPersistentEventCount(); i++)
        {
            var doer = OnOpen.GetPersistentTarget(i) as DOEAnimation;
            if (doer != null)
            {
                doer.DOEComplete();
            }
        }
    }

    public void Complete()
    {
        if (isClosing)
        {
            ComplateClose();
        }

        if (isOpening)
        {
            CompleteOpen();
        }
    }

    public override void DOEStoped(IDOEExecutable executable)
    {
        if (countOfPlayingDOECache <= 0)
        {
            Debug.LogErrorFormat("DOEOpeningClosing.DOEStoped : CountOfPlayingDOE is less than or equal to 0. Manager[{0}], DOTweenExtended[{1}]", ToString(), executable);
            countOfPlayingDOECache = 0;
            return;
        }

        countOfPlayingDOECache--;
        if (countOfPlayingDOECache == 0)
        {
            if (OnComplete != null)
            {
                OnComplete.Invoke();
            }

            // The last stop while closing deactivates the object; otherwise it ends an open.
            if (isClosing)
            {
                gameObject.SetActive(false);
                isClosing = false;
            }
            else
            {
                isOpening = false;
            }
        }
    }
}

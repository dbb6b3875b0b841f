/*
 * Groups the DOEAnimation components below this object that share an id and drives them as one
 * unit. Play and restart set each child's Source to this manager, so children report starts and
 * stops here; a counter turns those into a single start and a single stop sent upward, and
 * OnComplete fires when the last child stops. The ById calls look for a DOEHierarchyManager on the
 * same GameObject with a matching id and forward to it.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public class DOEHierarchyManager : MonoBehaviour, DOEAbstractManager, IDOEExecutable
{
    public String id;

    [SerializeField]
    DOEAnimation[] children;

    public Action OnComplete = () => { return; };

    DOEAbstractManager manager;

    /// <summary>
    /// Source for the next first start; DOEStarted moves it into manager and clears it, so a run
    /// reports upward only if Source was set again before it.
    /// </summary>
    DOEAbstractManager sourceCache;

    int countOfPlayingDOECache = 0;

    public DOEAbstractManager Source
    {
        get { return sourceCache; }
        set { sourceCache = value; }
    }
    
    public int CpuntOfDOETweens
    {
        get
        {
            return children.Length;
        }
    }

    public int CountOfPlayingDOE
    {
        get
        {
            return countOfPlayingDOECache;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return countOfPlayingDOECache > 0;
        }
    }

    private void Awake()
    {
        // Collected once in Awake; animations added later are not in children until Find is called
        // again with an empty id.
        children = Find(id);
    }
    public void DOEStarted(IDOEExecutable executable)
    {
        if (countOfPlayingDOECache == 0)
        {
            // When this run's source differs from the previous run's manager, the old manager gets
            // ManagerOfDOEExecutableChanged, which the managers here handle as a stop.
            if (manager != sourceCache && manager != null)
            {
                manager.ManagerOfDOEExecutableChanged(this);
            }
            manager = sourceCache;
            sourceCache = null;
            
            if (manager != null)
            {
                manager.DOEStarted(this);
            }
        }
        countOfPlayingDOECache++;
    }

    public void DOEStoped(IDOEExecutable executable)
    {
        if (countOfPlayingDOECache <= 0)
        {
            // An extra stop is logged and the count clamped to zero instead of going negative.
            Debug.LogError("DOEHierarchyManager.DOEStoped : CountOfPlayingDOE is less than or equal to 0. Manager[" + ToString() + "], DOTweenExtended[#" + executable + ']');
            countOfPlayingDOECache = 0;
            return;
        }

        countOfPlayingDOECache--;
        if (countOfPlayingDOECache == 0)
        {
            // OnComplete runs before the manager hears of the stop.
            OnComplete();
            if (manager != null)
            {
                manager.DOEStoped(this);
            }
        }
    }

    public void ManagerOfDOEExecutableChanged(IDOEExecutable executable)
    {
        DOEStoped(executable);
    }

    public void DOEPlay()
    {
        foreach (var item in children)
        {
            // Setting Source before each play makes the child report its start and stop to this
            // manager.
            item.Source = this;
            item.DOEPlay();
        }
    }

    public void DOERestart()
    {
        foreach (var item in children)
        {
            item.Source = this;
            item.DOERestart();
        }
    }

    public void DOEPause()
    {
        foreach (var item in children)
        {
            item.DOEPause();
        }
    }

    public void DOETogglePause()
    {
        foreach (var item in children)
        {
            item.DOETogglePause();
        }
    }

    public void DOERewind()
    {
        foreach (var item in children)
        {
            item.DOERewind();
        }
    }

    public void DOEPlayById(string id)
    {
        applyToDOETweenById(id, (DOEHierarchyManager manager) =>
        {
            manager.DOEPlay();
        });
    }

    public void DOERestartById(string id)
    {
        applyToDOETweenById(id, (DOEHierarchyManager manager) =>
        {
            manager.DOERestart();
        });
    }

    public void DOEPauseById(string id)
    {
        applyToDOETweenById(id, (DOEHierarchyManager manager) =>
        {
            manager.DOEPause();
        });
    }

    public void DOETogglePauseById(string id)
    {
        applyToDOETweenById(id, (DOEHierarchyManager manager) =>
        {
            manager.DOETogglePause();
        });
    }

    public void DOERewindById(string id)
    {
        applyToDOETweenById(id, (DOEHierarchyManager manager) =>
        {
            manager.DOERewind();
        });
    }
    
    public string TweensToString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (var item in children)
        {
            builder.Append(item).Append(Environment.NewLine);
        }
        return builder.ToString();
    }

    /// <summary>
    /// With a null or empty id every DOEAnimation below is returned and also stored in children;
    /// otherwise only those with the given id are returned.
    /// </summary>
    public DOEAnimation[] Find(string id)
    {
        // GetComponentsInChildren also searches this GameObject itself and by default skips
        // inactive objects.
        var tweens = gameObject.GetComponentsInChildren<DOEAnimation>();

        if (id == null || id.Equals(string.Empty))
        {
            children = tweens;
        }
        else
        {
            // Ids are compared with ordinal string equality.
            tweens = tweens.Where((DOEAnimation tween) => { return tween.id == id; }).ToArray();
        }

        return tweens;
    }

    void applyToDOETweenById(string id, Action<DOEHierarchyManager> f)
    {
        // Only components on this same GameObject are searched, and only the first one whose id
        // matches runs; with no match nothing happens.
        foreach (DOEHierarchyManager item in gameObject.GetComponents<DOEHierarchyManager>())
        {
            if (item.id.Equals(id))
            {
                f(item);
                return;
            }
        }
    }
}

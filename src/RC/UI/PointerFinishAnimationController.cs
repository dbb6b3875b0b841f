using DG.Tweening;
using UnityEngine;

namespace RC.Ui
{
    /// <summary>
    /// The pointer at the finish: hidden until the finish is reached, then shown with its tweens.
    /// </summary>
    public class PointerFinishAnimationController : MonoBehaviour
    {
        [SerializeField]
        GameObject pointer;
        [SerializeField]
        DOTweenAnimation[] animations;

        public void Play()
        {
            pointer.SetActive(true);
            foreach (DOTweenAnimation animation in animations) {
                animation.CreateTween();
            }
        }
    }
}

namespace RC.Awards { }
namespace RC.EventsMgmt { }

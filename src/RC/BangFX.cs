using System.Collections;
using RC.Fx;
using UnityEngine;

namespace RC
{
    /// <summary>
    /// Shows hit effects where something was hit.
    /// </summary>
    public class BangFX : MonoBehaviour
    {
        [SerializeField]
        FxConfig[] effects;

        /// <summary>
        /// Moves the effects of that type to the position and shows them for their lifeTime.
        /// </summary>
        public void Show(FxConfig.EffectType type, Vector3 position)
        {
            foreach (FxConfig config in effects) {
                if (config.type != type) {
                    continue;
                }
                config.effect.transform.position = position;
                config.effect.SetActive(true);
                StartCoroutine(hide(config));
            }
        }

        IEnumerator hide(FxConfig config)
        {
            yield return new WaitForSeconds(config.lifeTime);
            config.effect.SetActive(false);
        }
    }
}

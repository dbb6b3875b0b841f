/*
 * Each frame, sets the global camera target 5 units ahead of the pilot's head on x, at the head's
 * height. A head collision that passes the filters sets the game state to pilotDown, shows the
 * broken-head object and plays a kick effect.
 */
using UnityEngine;

namespace RC
{
    public class Head : MonoBehaviour
    {
        [SerializeField]
        RC.CarElement.PartSPrCabin cabinSpecialProperties;

        Transform transCache;
        Transform headTransform {
            get
            {
                if( transCache == null )
                    transCache = transform;
                return transCache;
            }
            set
            {
                transCache = value;
            }
        }

        [SerializeField]
        GameObject BrokenHead;
        [SerializeField]
        BangFX bangFx;

        void OnEnable()
        {
        }

        void Update()
        {
            Vector3 pos = headTransform.position;
            GlobalCam.CameraPosition = new Vector2(pos.x + 5 , headTransform.position.y );
        }

        /// <summary>
        /// Makes the hit sound play at most once per component. The state change and effects still
        /// repeat on later hits.
        /// </summary>
        bool headHitFxAlreadyPlayed;
        void OnCollisionEnter2D( Collision2D collision )
        {
            // Head hits are ignored entirely while the roof joint is enabled.
            if (RoofJoint.EnableRoofJoint) {
                return;
            }

            // A finished run stays finished.
            if (CoreData.gameState == CoreData.GameState.finish) {
                return;
            }

            // If any contact touches layer 11 or the head's own layer, the whole collision is
            // ignored.
            foreach (ContactPoint2D contactPoint in collision.contacts) {
                int hitLayer = contactPoint.collider.gameObject.layer;

                if (hitLayer == 11 || hitLayer == gameObject.layer) {
                    return;
                }
            }

            if (!headHitFxAlreadyPlayed) {
                headHitFxAlreadyPlayed = true;
                AudioManager.PlayHitFx(AudioManager.ClipNameID.Part_hithead);
            }

            CoreData.gameState = CoreData.GameState.pilotDown; 

            BrokenHead.SetActive( true ); 

            bangFx.Show(RC.Fx.FxConfig.EffectType.HeadKick, transform.position);
        }
    }
}

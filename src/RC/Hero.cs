/*
 * Applies an equipment skin to the pilot and cockpit sprites. loadAllSprites maps element types to
 * the serialized sprite fields once. UpdateSprite resolves each of four categories (cockpit,
 * helmet, top, bottom) from the given skin, falls back to CoreDataShop.ActiveEquipmentPack when
 * the skin's ID is not in AllEquipComplect, and skips the category when neither resolves. Start
 * applies the active pack unless an earlier call asked to keep its own skin.
 */
using System.Collections.Generic;
using UnityEngine;
using RC.CarElement;

namespace RC
{
    public class Hero : MonoBehaviour
    {
        [SerializeField]
        public tk2dSprite headSprite;
        [SerializeField]
        public tk2dSprite neckSprite;
        [SerializeField]
        public tk2dSprite armSprite;
        [SerializeField]
        public tk2dSprite backarmSprite;
        [SerializeField]
        public tk2dSprite footSprite;
        [SerializeField]
        public tk2dSprite backfootSprite;
        [SerializeField]
        public tk2dSprite forearmSprite;
        [SerializeField]
        public tk2dSprite backforearmSprite;
        [SerializeField]
        public tk2dSprite legSprite;
        [SerializeField]
        public tk2dSprite backlegSprite;
        [SerializeField]
        public tk2dSprite bellySprite;
        [SerializeField]
        public tk2dSprite assSprite;
        [SerializeField]
        public tk2dSprite torsoSprite;
        [SerializeField]
        public tk2dSprite cockpitSprite;
        [SerializeField]
        public PartSPrCabin cabinProperties;

        /// <summary>
        /// Set by the last UpdateSprite call. If that call passed true before Start, Start does not
        /// overwrite the skin with the active pack.
        /// </summary>
        private bool notUpdatable = false;
        /// <summary>
        /// Filled once by loadAllSprites. Entries may be null when a sprite field is unassigned.
        /// </summary>
        public Dictionary<CoreDataShop.EquipmentElementType, tk2dSprite> allSprites = new Dictionary<CoreDataShop.EquipmentElementType , tk2dSprite>();

        /// <summary>
        /// When the resolved cockpit ID equals the assembled ID outside the build and main menus,
        /// the sprite is swapped to the bottom ID and the roof follows RoofJoint.EnableRoofJoint.
        /// </summary>
        private const int BigfootAssembledCabinSpriteID = 556;
        private const int BigfootBottomCabinSpriteID = 555;

        void Awake()
        {
            loadAllSprites();
        }

        void Start()
        {
            if (notUpdatable == false) {
                UpdateSprite();
            }
        }

        /// <summary>
        /// Loads the map first so it also works before Awake. It returns null for unmapped types.
        /// </summary>
        public tk2dSprite GetSpriteByType(CoreDataShop.EquipmentElementType type)
        {
            loadAllSprites();
            if ( allSprites.ContainsKey( type ) )
            {
                return allSprites[ type ];
            }
            return null;
        }

        /// <summary>
        /// Replaces the field and re-applies the active cockpit. If allSprites is already loaded,
        /// its hero_cockpit entry still holds the earlier sprite.
        /// </summary>
        public void SetCocpitSprite(tk2dSprite cockpitSprite) {
            this.cockpitSprite = cockpitSprite;
            customizeCocpit(CoreDataShop.ActiveEquipmentPack);
        }

        public void UpdateSprite() {
            UpdateSprite(CoreDataShop.ActiveEquipmentPack);
        }

        /// <summary>
        /// A category is skipped when the skin has no key for it. A call without a flag resets
        /// notUpdatable to false.
        /// </summary>
        public void UpdateSprite( Dictionary<CoreDataShop.EquipmentPackType , int> skin, bool notUpdatable = false )
        {
            this.notUpdatable = notUpdatable;

            customizeCocpit( skin );
            customizeHelmet( skin );
            customizeTopPart( skin );
            customizeBottomPart( skin );
        }

        private void customizeCocpit( Dictionary<CoreDataShop.EquipmentPackType , int> skin )
        {
            // An unassigned cockpit sprite makes the whole cockpit step, roof handling included,
            // do nothing.
            if (!skin.ContainsKey(CoreDataShop.EquipmentPackType.cockpit) || cockpitSprite == null) {
                return;
            }

            int spriteID;
            // The resolved equipment ID is also used as the sprite ID.
            if (CoreDataShop.AllEquipComplect.ContainsKey(skin[CoreDataShop.EquipmentPackType.cockpit])) {
                spriteID = skin[CoreDataShop.EquipmentPackType.cockpit];
            } else if (CoreDataShop.AllEquipComplect.ContainsKey(CoreDataShop.ActiveEquipmentPack[CoreDataShop.EquipmentPackType.cockpit])) {
                spriteID = CoreDataShop.ActiveEquipmentPack[CoreDataShop.EquipmentPackType.cockpit];
            } else {
                return;
            }

            // Invalid IDs are skipped here, but the mode and roof checks below still run.
            if (cockpitSprite.Collection.IsValidSpriteId(spriteID)) {
                cockpitSprite.SetSprite(spriteID);
            }

            // Without a game mode, or when the mode forbids cockpit changes, sprite 49 replaces
            // the chosen one and the roof is switched off.
            if (CoreData.gameMode == null || !CoreData.gameMode.CanChangeCockpit) {
                cockpitSprite.SetSprite(49);

                if (cabinProperties != null) {
                    cabinProperties.roofJoint.SwitchRoof(false);
                }

                return;
            }

            if (cabinProperties != null) {
                if (spriteID == BigfootAssembledCabinSpriteID) {
                    if (CoreData.gameState != CoreData.GameState.mainMenu && 
                        CoreData.gameState != CoreData.GameState.carBuild && 
                        CoreData.gameState != CoreData.GameState.roverBuilderMenu) {

                        cockpitSprite.SetSprite(BigfootBottomCabinSpriteID);
                        cabinProperties.roofJoint.SwitchRoof(RoofJoint.EnableRoofJoint);
                    } else {
                        cabinProperties.roofJoint.SwitchRoof(false);
                    }
                } else {
                    cabinProperties.roofJoint.SwitchRoof(false);
                }
            }
        }

        private void customizeHelmet( Dictionary<CoreDataShop.EquipmentPackType, int> skin )
        {
            // Same resolution as the cockpit: the skin's ID first, then the active pack's, and
            // only IDs valid in the head collection are applied.
            if (!skin.ContainsKey(CoreDataShop.EquipmentPackType.helmet) || headSprite == null) {
                return;
            }

            int spriteID;
            if ( CoreDataShop.AllEquipComplect.ContainsKey( skin[ CoreDataShop.EquipmentPackType.helmet ] ) )
            {
                spriteID = skin[ CoreDataShop.EquipmentPackType.helmet ];
            }
            else if ( CoreDataShop.AllEquipComplect.ContainsKey( CoreDataShop.ActiveEquipmentPack[ CoreDataShop.EquipmentPackType.helmet ] ) )
            {
                spriteID = CoreDataShop.ActiveEquipmentPack[ CoreDataShop.EquipmentPackType.helmet ];
            }
            else
            {
                return;
            }

            if ( headSprite.Collection.IsValidSpriteId( spriteID ) )
            {
                headSprite.SetSprite( spriteID );
            }

        }

        private void customizeTopPart( Dictionary<CoreDataShop.EquipmentPackType, int> skin )
        {
            if ( !skin.ContainsKey( CoreDataShop.EquipmentPackType.top_part ) )
            {
                return ;
            }

            // Top equipment stays null only on the early return, so the loop below always has
            // data.
            DataItem.EquipmentData top_part_dict = null; 

            if ( CoreDataShop.AllEquipComplect.ContainsKey( skin[ CoreDataShop.EquipmentPackType.top_part ] ) )
            {
                top_part_dict = CoreDataShop.AllEquipComplect[ skin[ CoreDataShop.EquipmentPackType.top_part ] ];
            }
            else if ( CoreDataShop.AllEquipComplect.ContainsKey( CoreDataShop.ActiveEquipmentPack[ CoreDataShop.EquipmentPackType.top_part ] ) )
            {
                top_part_dict = CoreDataShop.AllEquipComplect[ CoreDataShop.ActiveEquipmentPack[ CoreDataShop.EquipmentPackType.top_part ] ];
            }
            else
            {
                return;
            }

            // Parts maps element types to sprite IDs. Only mapped, non-null sprites are set, with
            // no collection validity check, unlike the cockpit and helmet.
            foreach ( var top_part in top_part_dict.Parts )
            {
                if ( allSprites.ContainsKey( top_part.Key ) && allSprites[ top_part.Key ] != null )
                {
                    allSprites[ top_part.Key ].SetSprite(top_part.Value);
                }
            }
        }

        private void customizeBottomPart( Dictionary<CoreDataShop.EquipmentPackType , int> skin )
        {
            if ( !skin.ContainsKey( CoreDataShop.EquipmentPackType.bottom_part ) )
            {
                return ;
            }

            // Resolved like the top part: the skin's equipment first, then the active pack's.
            DataItem.EquipmentData bottom_part_dict = null;

            if ( CoreDataShop.AllEquipComplect.ContainsKey( skin[ CoreDataShop.EquipmentPackType.bottom_part ] ) )
            {
                bottom_part_dict = CoreDataShop.AllEquipComplect[ skin[ CoreDataShop.EquipmentPackType.bottom_part ] ];
            }
            else if ( CoreDataShop.AllEquipComplect.ContainsKey( CoreDataShop.ActiveEquipmentPack[ CoreDataShop.EquipmentPackType.bottom_part ] ) )
            {
                bottom_part_dict = CoreDataShop.AllEquipComplect[ CoreDataShop.ActiveEquipmentPack[ CoreDataShop.EquipmentPackType.bottom_part ] ];
            }
            else
            {
                return;
            }
            // Applies each part with the same mapped, non-null check as the top part.
            foreach ( var bottom_part in bottom_part_dict.Parts )
            {
                if ( allSprites.ContainsKey( bottom_part.Key ) && allSprites[ bottom_part.Key ] != null )
                {
                    allSprites[ bottom_part.Key ].SetSprite( bottom_part.Value );
                }
            }
        }

        private void loadAllSprites()
        {
            // The count guard stops repeated calls from throwing on a duplicate Add. The fields
            // are captured as they are at the first call.
            if ( allSprites.Count <= 0 )
            {
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_head      , headSprite      );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_neck      , neckSprite      );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_arm       , armSprite       );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_backarm   , backarmSprite   );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_foot      , footSprite      );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_backfoot  , backfootSprite  );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_forearm   , forearmSprite   );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_backforearm   , backforearmSprite );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_leg       , legSprite       );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_backleg   , backlegSprite   );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_belly     , bellySprite     );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_ass       , assSprite       );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_torso     , torsoSprite     );
                allSprites.Add( CoreDataShop.EquipmentElementType.hero_cockpit   , cockpitSprite   );
            }
        }
    }
}

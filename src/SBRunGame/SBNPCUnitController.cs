/*
 * Places an NPC unit on the hero's center path and lets it follow the hero across lanes. Spawn
 * runs from Start and from FixPosition. It reads the hero's elapsed path length and asks the
 * center path of the hero's current parts handler for a point offset by DistFromHero, then takes
 * that point's parts info, position, rotation and path length. SwitchPathToHero compares the
 * hero's lane with this unit's lane. When they differ and no switch is running, it requests one
 * switch through the base class.
 */
using System;
using UnityEngine;

using Nexus;

using SBGameDefine;
using SBGameLogic;

namespace SBRunGame
{
    /// <summary>
    /// NPC placed a set distance along the hero's center path, which then follows the hero's lane
    /// changes one lane at a time.
    /// </summary>
    public class SBNPCUnitController : SBBaseUnitController
    {
        public float DistFromHero;
        public bool _IsVanish;
        public SBHeroUnitController targetUnitController;
        public float distanceFromTarget;

        protected override void Awake()
        {
            base.Awake();
            // Set after base.Awake so that this value, not the base class's, is in effect for lane
            // switches.
            _MaxSwitchingTime = 0.05f;
        }

        protected virtual void Start()
        {
            Spawn(DistFromHero);
        }

        protected void FixPosition()
        {
            Spawn(DistFromHero);
        }

        public virtual void Spawn(float dist_from_hero)
        {
            // Any missing link (no current hero, no parts handler, or no center path) ends
            // placement early and leaves the transform where it is.
            if (null == SBHeroUnitController.currentHeroUnitController)
                return;

            SBPartsHandler current_parts_handler = SBHeroUnitController.currentHeroUnitController.GetCurrentPartsHandler();
            if (null == current_parts_handler)
                return;

            if (null == current_parts_handler.CenterPath)
                return;

            Vector3 new_pos;
            Quaternion new_rot;
            SBPartsHandler parts_handler;

            float elapsed_path_length = 0f;
            float new_elapsed_path_length = SBHeroUnitController.currentHeroUnitController.GetElapsedPathLength();
            // The offset passed is the DistFromHero field. Position, rotation and
            // _ElapsedPathLength change only when the path reports a spawn point, so a failed
            // lookup keeps the old placement.
            if (current_parts_handler.CenterPath.GetSpawnPointByDistance(new_elapsed_path_length, DistFromHero, out new_pos, out new_rot, out parts_handler, out elapsed_path_length))
            {
                GetPartsInfo(parts_handler);

                transform.position = new_pos;
                transform.rotation = new_rot;

                _ElapsedPathLength = elapsed_path_length;
            }
        }

        public virtual void Vanish(System.Action inOnFinish=null)
        {
            // Only the flag is set here; this method neither removes nor hides the unit.
            _IsVanish = true;
        }

        protected override void UpdateMovement()
        {
            base.UpdateMovement();
        }

        public void SetDistFromHero(float dist)
        {
            DistFromHero = dist;
        }

        protected virtual void SwitchPathToHero()
        {
            SBPath.PATH_SIDE new_path_side = SBHeroUnitController.currentHeroUnitController.GetPathSide();
            // A switch is requested only when none is in progress, so a started lane change
            // completes before the next one is asked for.
            if (new_path_side != _CurrentPathSide && _IsSwitching == false)
            {
                SBPath.PATH_SIDE want_path_side = SBPath.PATH_SIDE.INVALID;
                switch (new_path_side)
                {
                    case SBPath.PATH_SIDE.LEFT:
                        {
                            want_path_side = SBPath.PATH_SIDE.LEFT;
                        }
                        break;
                    // Hero in the center: the side asked for is a direction, so from LEFT the unit
                    // moves RIGHT and from RIGHT it moves LEFT, onto the center with the hero.
                    case SBPath.PATH_SIDE.CENTER:
                        {
                            if (_CurrentPathSide == SBPath.PATH_SIDE.LEFT)
                            {
                                want_path_side = SBPath.PATH_SIDE.RIGHT;
                            }
                            else
                            {
                                want_path_side = SBPath.PATH_SIDE.LEFT;
                            }
                        }
                        break;
                    case SBPath.PATH_SIDE.RIGHT:
                        {
                            want_path_side = SBPath.PATH_SIDE.RIGHT;
                        }
                        break;
                    // INVALID or any other side requests no switch at all.
                    default:
                        return;
                }

                OnSwitchingPathSide(want_path_side);
            }
        }
    }
}

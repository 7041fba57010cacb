/*
 * Runs a unit that travels along the hero's current lane and knocks loose obstacles aside. Start
 * places it once with Spawn, which asks the path for the hero's lane side for a point offset by
 * DistFromHero, and starts a timer when LifeTime is positive. Each UpdateMovement lets the base
 * class compute the move, then sets this unit's speed from the hero's speed plus AddSpeed. It
 * applies the new transform, optionally copies the hero's lane, then capsule-casts forward. Each
 * hit on a collidable layer that carries a rigidbody goes to ThrowPhysics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Nexus;

using SBGameDefine;
using SBGameLogic;

namespace SBRunGame
{
    public class SBPetMissileController : SBBaseUnitController
    {
        public float AddSpeed;
        public float DistFromHero;
        public float LifeTime;
        protected bool _IsVanish;
        public bool LineSync;
        public float PetScale = 0.25f;

        protected override void Awake()
        {
            base.Awake();
            // Assigned after base.Awake so that this value, not the base value, is in effect.
            _MaxSwitchingTime = 0.05f;
        }

        protected virtual void Start()
        {
            Spawn(DistFromHero);

            // A LifeTime of zero or less starts no timer.
            if (0f < LifeTime)
            {
                StartCoroutine(EndTimer());
            }
        }

        System.Collections.IEnumerator EndTimer()
        {
            // WaitForSeconds follows scaled Time, not the room time used elsewhere. Afterwards the
            // object is deactivated and only this component is destroyed; the GameObject itself
            // remains.
            yield return new WaitForSeconds(LifeTime);

            gameObject.SetActive(false);
            DestroyImmediate(this);
        }

        protected void FixPosition()
        {
            Spawn(DistFromHero);
        }

        protected virtual void Spawn(float dist_from_hero)
        {
            // Requires a current hero when called. The path used is the one for the hero's current
            // lane side rather than the center path.
            SBPartsHandler current_parts_handler = SBHeroUnitController.currentHeroUnitController.GetCurrentPartsHandler();
            if (null == current_parts_handler)
                return;

            SBPath.PATH_SIDE path_side = SBHeroUnitController.currentHeroUnitController.GetPathSide();

            SBPath path = current_parts_handler.GetPath(path_side);
            if (null == path)
            {
                return;
            }
            Vector3 new_pos;
            Quaternion new_rot;
            SBPartsHandler parts_handler;

            float elapsed_path_length = 0f;
            float new_elapsed_path_length = SBHeroUnitController.currentHeroUnitController.GetElapsedPathLength();
            if (path.GetSpawnPointByDistance(new_elapsed_path_length, DistFromHero, out new_pos, out new_rot, out parts_handler, out elapsed_path_length))
            {
                GetPartsInfo(parts_handler);

                transform.position = new_pos;
                transform.rotation = new_rot;

                _ElapsedPathLength = elapsed_path_length;
            }
        }

        public virtual void Vanish()
        {
            _IsVanish = true;
        }

        protected override void UpdateMovement()
        {
            base.UpdateMovement();

            // A dead hero stops this unit: speed is zeroed, and the transform, lane and hit steps
            // are skipped for this update.
            if (SBHeroUnitController.currentHeroUnitController.IsDead)
            {
                _MoveSpeed = 0f;
                return;
            }
            else
            {
                // For example, a hero speed of 20 with AddSpeed 5 gives 25.
                _MoveSpeed = SBHeroUnitController.currentHeroUnitController._MoveSpeed + AddSpeed;
            }

            transform.rotation = NewRotation;
            transform.position = NewPosition;

            // With LineSync the lane field is copied straight from the hero, with no switching
            // step.
            if (LineSync)
            {
                _CurrentPathSide = SBHeroUnitController.currentHeroUnitController._CurrentPathSide;
            }

            UpdatePhysics();
        }

        public void SetDistFromHero(float dist)
        {
            DistFromHero = dist;
        }

        protected virtual void SwitchPathToHero()
        {
            SBPath.PATH_SIDE new_path_side = SBHeroUnitController.currentHeroUnitController.GetPathSide();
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
                    default:
                        return;
                }

                OnSwitchingPathSide(want_path_side);
            }
        }

        public void OnCollideWithObject(float damage)
        {
            OnCollideWithObject();
        }

        public void OnCollideWithObject()
        {
            if (IsCollidable() == false)
            {
                return;
            }
        }

        private void UpdatePhysics()
        {
            // Every hit on a collidable layer is passed on, so several obstacles can be thrown in
            // one update.
            var hitInfos = UpdateHitRayCast(transform.forward);
            foreach (var hitInfo in hitInfos)
            {
                if (SBTagManager.IsCollidableLayer(hitInfo.collider.gameObject.layer))
                {
                    ThrowPhysics(hitInfo);
                }
            }
        }

        void Landing()
        {
            Vector3 pos = transform.position;
            pos.y = 0f;
            transform.position = pos;
        }

        void Landing(RaycastHit hit_info)
        {
            Landing(hit_info, true);
        }

        void Landing(RaycastHit hit_info, bool check_landing_motion)
        {
            // Each call moves a share of smoothDeltaTime times 10 toward the hit point, about 0.2
            // of the gap at 0.02.
            transform.position = Vector3.Lerp(transform.position, hit_info.point, Time.smoothDeltaTime * 10);
        }

        private RaycastHit[] UpdateHitRayCast(Vector3 direction)
        {
            CharacterController player = GetComponent<CharacterController>();

            // For example, center (0, 1, 0), height 2 and radius 0.5 give sphere points at the
            // position and 2 above it, swept 1 unit along forward.
            Vector3 pos = transform.position + player.center + Vector3.up * -player.height * 0.5f;
            Vector3 center_pos = pos + Vector3.up * player.height;
            return Physics.CapsuleCastAll(pos, center_pos, player.radius, transform.forward, player.radius * 2f);
        }

        private void ThrowPhysics(RaycastHit hitInfo)
        {
            if(hitInfo.rigidbody == null)
            {
                return;
            }

            var rigidbody = hitInfo.rigidbody;
            // The hit body becomes dynamic with gravity and moves to the layer named
            // OBJECT_IGNORE_COLLISION_WITH_UNIT.
            rigidbody.isKinematic = false;
            rigidbody.useGravity = true;
            rigidbody.gameObject.layer = NexusLayerMask.NameToIndex("OBJECT_IGNORE_COLLISION_WITH_UNIT");

            // Needs a Rigidbody on this unit. The force size is its mass times _MoveSpeed, so mass
            // 2 at speed 25 gives 50. The force then gets a random 30 to 60 degree tilt built from
            // transform.right and a random yaw of up to 10 degrees either way, and is applied at
            // the hit point.
            Vector3 forward = transform.forward * (GetComponent<Rigidbody>().mass) * _MoveSpeed;

            Quaternion x_rot = Quaternion.Euler(transform.right * -UnityEngine.Random.Range(30f, 60f));
            Quaternion y_rot = Quaternion.Euler(Vector3.up * UnityEngine.Random.Range(-10f, 10f));

            forward = (x_rot * y_rot) * forward;

            rigidbody.AddForceAtPosition(forward, hitInfo.point);

            SndFXManager.instance.PlayThrowObjectSnd();
        }
    }
}

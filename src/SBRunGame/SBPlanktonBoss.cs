/*
 * Tracks the most recently awakened boss controller through a static Current, which is set in
 * Awake after the base setup runs and cleared on destroy.
 */
using System;
using UnityEngine;

namespace SBRunGame
{
    /// <summary>
    /// Plankton, the runner's boss: the one in play is Current.
    /// </summary>
    public class SBPlanktonController : SBNPCUnitController
    {
        public enum AttackStatusType
        {
            BaseAttack,
            SkillAttack,
            counterAttack,
            angleAttack,
            groggyAttack,
        }

        [Serializable]
        public class ResultRewardParams
        {
        }

        public static SBPlanktonController Current { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            Current = this;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The identity check keeps a newer boss registered when an older one is destroyed
            // after the newer one woke.
            if (Current == this) Current = null;
        }
    }
}

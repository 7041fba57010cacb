using System;
using SBRunGame;

namespace SBGameLogic
{
    /// <summary>
    /// How the boss attacks in one of its attack statuses.
    /// </summary>
    [Serializable]
    public class SBRunGameBossAttackStatusStruct
    {
        public SBPlanktonController.AttackStatusType attackStatusType;

        public SBRunGameBossAttackStatusStruct(SBPlanktonController.AttackStatusType attackStatusType)
        {
            this.attackStatusType = attackStatusType;
        }
    }

    /// <summary>
    /// An item the boss drops on the field.
    /// </summary>
    [Serializable]
    public class SBRunGameBossActionDropFieldItemParamsStruct
    {
    }
}

/*
 * Holds the serialized setup values for SBPlanktonController so they can be edited in the Unity
 * inspector. SBPlanktonControllerStruct adds no fields and is a named subclass of the parameter
 * class. The parameters cover behaviour flags, health and damage numbers, drop item lists, an
 * attack order and one attack status entry per attack kind.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Nexus;

using SBGameDefine;
using SBGameLogic;

namespace SBRunGame
{
    [Serializable]
    public class SBPlanktonControllerStruct : SBPlanktonControllerParamsStruct
    {
    }

    [Serializable]
    public class SBPlanktonControllerParamsStruct
    {
        public bool isLastBoss;
        public bool isTimeDamageHp;
        public bool isPlayBGM;
        public bool isShowUIHpGauge;
        public bool isUseBaseDropFieldItem;
        public bool isUseDamageDropFieldItem;
        /// <summary>
        /// Hidden from the inspector, while currentAttackStatusType beside it stays visible.
        /// </summary>
        [HideInInspector]
        public int currentAttackStatusTypeIndex;
        public SBPlanktonController.AttackStatusType currentAttackStatusType;
        public bool isUseGroggyMode;
        public float groggyModeDuration;
        /// <summary>
        /// Unity does not serialize delegates, so this listener can only be assigned in code at run
        /// time, not in the inspector.
        /// </summary>
        public Action onBossFinishListener;

        /// <summary>
        /// The defaults start at full health: 20 of 20, with hpPercent at 100.
        /// </summary>
        public float hpPercent = 100;
        public int hpNow = 20;
        public int hpMax = 20;
        public int damageValue = 5;

        public bool isUseCharacterMoveSpeed = true;
        public float characterMoveSpeed = 20;


        public List<SBRunGameBossActionDropFieldItemParamsStruct> baseDropFieldItemParamsInfoList = new List<SBRunGameBossActionDropFieldItemParamsStruct>();
        public List<SBRunGameBossActionDropFieldItemParamsStruct> damageDropFieldItemParamsInfoList = new List<SBRunGameBossActionDropFieldItemParamsStruct>();

        /// <summary>
        /// The default order is base, skill, then counter, and each has its own status entry below.
        /// </summary>
        public List<SBPlanktonController.AttackStatusType> attackStatusOrderList = new List<SBPlanktonController.AttackStatusType>()
        {
            SBPlanktonController.AttackStatusType.BaseAttack,
            SBPlanktonController.AttackStatusType.SkillAttack,
            SBPlanktonController.AttackStatusType.counterAttack
        };
        public SBRunGameBossAttackStatusStruct baseAttackStatusInfo = new SBRunGameBossAttackStatusStruct(SBPlanktonController.AttackStatusType.BaseAttack);
        public SBRunGameBossAttackStatusStruct skillAttackStatusInfo = new SBRunGameBossAttackStatusStruct(SBPlanktonController.AttackStatusType.SkillAttack);
        public SBRunGameBossAttackStatusStruct counterAttackStatusInfo = new SBRunGameBossAttackStatusStruct(SBPlanktonController.AttackStatusType.counterAttack);
        /// <summary>
        /// Named range of 0 to 40, paired with the angry attack entry below.
        /// </summary>
        public SBRunMinMax angryModeHpPercentMinMax = new SBRunMinMax(0, 40);
        public SBRunGameBossAttackStatusStruct angryAttackStatusInfo = new SBRunGameBossAttackStatusStruct(SBPlanktonController.AttackStatusType.angleAttack);
        public SBRunGameBossAttackStatusStruct groggyAttackStatusInfo = new SBRunGameBossAttackStatusStruct(SBPlanktonController.AttackStatusType.groggyAttack);
        public SBPlanktonController.ResultRewardParams resultRewardParamsInfo = new SBPlanktonController.ResultRewardParams();
    }
}

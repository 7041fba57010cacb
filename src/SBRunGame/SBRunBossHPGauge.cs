/*
 * Drives a boss HP bar and its state icons. SetGauge maps a 0–100 health value onto the slider's
 * fill amount. The idle icon in currentBossIdleIconSprite persists between calls:
 * DoActionBossIdleIcon swaps it, and DoActionBossActionIcon hides it behind an action icon.
 * delayDisable runs 0.1 s after that call, shows the idle icon again and hides the action icon.
 * Awake fills in any sprite references left unset by searching child objects by name.
 */
using UnityEngine;

namespace SBRunGame {
    public class SBRunBossHPGauge: MonoBehaviour
    {
        [SerializeField]
        private UISprite UIGaugeSlider; // 可変させる
        private UISprite currentBossActionIconSprite; // 現在アクション中のアイコン
        private UISprite currentBossIdleIconSprite; // 現在Idle中のアイコン
        [SerializeField]
        private UISprite bossNormalIdleIconSprite;
        [SerializeField]
        private UISprite bossGroggyIdleIconSprite;
        [SerializeField]
        private UISprite bossAngryIdleIconSprite;
        [SerializeField]
        private UISprite bossBumpIconSprite;
        [SerializeField]
        private UISprite bossBumpAngleIconSprite;

        private onGetTargetDelegate GetTargetDelegate;

        // 座標調整
        [SerializeField]
        private Vector2 addUIPos = new Vector3();

        public delegate GameObject onGetTargetDelegate();

        /// <summary>
        /// None falls through to the else branches: DoActionBossIdleIcon keeps the current idle
        /// icon and DoActionBossActionIcon shows no action icon.
        /// </summary>
        public enum bossIconActionType {
            None,
            Idle_Normal, // 胴体
            Idle_Groggy, // HP関係 
            Idle_Angry, // 怒り
            Bump, // bump攻撃orボスバルン時
        };

        private void Awake()
        {
            // Inspector assignments win; the lookup by child name runs only for references still
            // null.
            if(UIGaugeSlider == null) UIGaugeSlider = SBRunUtility.FindGameObject<UISprite>(gameObject, "Boss_HpGauge_Foreground", true);
            GetTargetDelegate = delegate {
                return SBPlanktonController.Current != null ? SBPlanktonController.Current.gameObject : null;
            };
            if(bossNormalIdleIconSprite == null) bossNormalIdleIconSprite = SBRunUtility.FindGameObject<UISprite>(gameObject, "icon_boss_idle_normal", true);
            if(bossGroggyIdleIconSprite == null) bossGroggyIdleIconSprite =  SBRunUtility.FindGameObject<UISprite>(gameObject, "icon_boss_idle_groggy", true);
            if(bossAngryIdleIconSprite == null) bossAngryIdleIconSprite =  SBRunUtility.FindGameObject<UISprite>(gameObject, "icon_boss_idle_angle", true);
            if(bossBumpIconSprite == null) bossBumpIconSprite =  SBRunUtility.FindGameObject<UISprite>(gameObject, "icon_boss_bump", true);
            if(bossBumpAngleIconSprite == null) bossBumpAngleIconSprite =  SBRunUtility.FindGameObject<UISprite>(gameObject, "icon_boss_bump_angle", true);
        }
            
        // ゲージ調整用Set
        // 体力を0～100で
        public void SetGauge(float inPercent) {
            if (UIGaugeSlider == null) {
                return;
            }

            // For example, 45 gives fill 0.45, -5 gives 0 and 150 gives 1; exactly 100 takes the
            // last branch, 100 * 0.01 = 1.
            if (inPercent <= 0) {
                UIGaugeSlider.fillAmount = 0;
            } else if (inPercent > 100) {
                UIGaugeSlider.fillAmount = 1;
            } else {
                UIGaugeSlider.fillAmount = inPercent * 0.01f;
            }
        }

        // 体力ゲージのアイコン調整用Set
        public void DoActionBossIdleIcon(bossIconActionType inActionType) {
            // The previous idle icon is hidden first so switching states does not leave the old
            // one showing.
            if (currentBossIdleIconSprite != null) {
                currentBossIdleIconSprite.gameObject.SetActive(false);
            }

            UISprite iconSprite = null;
            if (inActionType == bossIconActionType.Idle_Normal) {
                iconSprite = bossNormalIdleIconSprite;
            } else if (inActionType == bossIconActionType.Idle_Groggy ) {
                iconSprite = bossGroggyIdleIconSprite;
            } else if (inActionType == bossIconActionType.Idle_Angry ) {
                iconSprite = bossAngryIdleIconSprite;
            } else {
                // Any other type, including None and Bump, re-shows the current idle icon; if none
                // has been set yet, nothing is shown.
                iconSprite = currentBossIdleIconSprite;
            }

            if(iconSprite != null) {
                iconSprite.gameObject.SetActive(true);
                currentBossIdleIconSprite = iconSprite;
            }

        }

        public void DoActionBossActionIcon(bossIconActionType inActionType) {
            UISprite iconSprite = null;
            if (inActionType == bossIconActionType.Bump ) {
                // The angry bump icon is used only when the idle icon in place is the angry one,
                // so DoActionBossIdleIcon(Idle_Angry) has to run before this call for it to apply.
                if (currentBossIdleIconSprite == bossAngryIdleIconSprite) {
                    iconSprite = bossBumpAngleIconSprite;
                } else {
                    iconSprite = bossBumpIconSprite;
                }
            }

            // Stored even when null, so delayDisable hides only the icon from this call; for a
            // non-Bump type the idle icon is still hidden for 0.1 s with nothing in its place.
            currentBossActionIconSprite = iconSprite;

            // アイコンを止めてactionアイコンに差し替え
            if(currentBossIdleIconSprite != null) {
                currentBossIdleIconSprite.gameObject.SetActive(false);
            }
            if (iconSprite != null) {
                iconSprite.gameObject.SetActive(true);
            }

            // Invoke finds the method by its name string, so renaming delayDisable stops the
            // restore without a compile error; every call within 0.1 s schedules its own restore.
            Invoke("delayDisable", 0.1f);
        }

        public void delayDisable() {
            if(currentBossIdleIconSprite != null) {
                currentBossIdleIconSprite.gameObject.SetActive(true);
            }

            if (currentBossActionIconSprite != null) {
                currentBossActionIconSprite.gameObject.SetActive(false);
            }
        }
    }
}

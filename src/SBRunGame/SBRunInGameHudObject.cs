using System.Collections;
using UnityEngine;

namespace SBRunGame
{
    /// <summary>
    /// A HUD popup of the running game: Initialize shows it and runs its effect, and it hides
    /// itself when its time is up.
    /// </summary>
    public class SBRunInGameHudObject : SBRunBehaviorBase
    {
        [SerializeField]
        float showTime = 1;

        public override void Initialize(object obj)
        {
            base.Initialize(obj);
            gameObject.SetActive(true);
            StartCoroutine(UpdateEffect());
        }

        protected virtual IEnumerator UpdateEffect()
        {
            yield return new WaitForSeconds(showTime);
            gameObject.SetActive(false);
        }
    }
}

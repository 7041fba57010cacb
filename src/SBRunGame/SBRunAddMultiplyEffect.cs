/*
 * Shows a HUD value label and effect object: Initialize copies the "value" entry of a
 * WinInitParameter into the label and switches the effect on, while the update coroutine only runs
 * the base one.
 */
using UnityEngine;

using System.Collections;

namespace SBRunGame {
	public class SBRunAddMultiplyEffect : SBRunInGameHudObject {

		[SerializeField]
		private		UILabel		value;

		[SerializeField]
		private		GameObject	Effect;
		
		public override void Initialize(System.Object obj)
		{
			base.Initialize(obj);

			if(value != null && obj != null)
			{
				SBRunGame.WinInitParameter parameter = obj as SBRunGame.WinInitParameter;
				value.text = parameter["value"] as string;
			}

			if(Effect != null)
			{
				Effect.SetActive(true);
			}
		}
		
		protected override IEnumerator UpdateEffect()
		{
			yield return base.UpdateEffect();
		}
	}
}

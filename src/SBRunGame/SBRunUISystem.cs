using System.Collections.Generic;
using UnityEngine;

namespace SBRunGame
{
	/// <summary>
	/// A character preview: the model of a runner or pet, shown in a UITexture.
	/// </summary>
	public class SBRunPreviewTextureInfo
	{
		internal GameObject root;
		GameObject previewObject;

		public void ClearPreviewObject()
		{
			if (previewObject != null) Object.Destroy(previewObject);
			previewObject = null;
		}

		/// <summary>
		/// The model comes from Resources/Run/Character or Run/Pet by id; a blank object stands in
		/// for a missing one.
		/// </summary>
		public void LoadPreviewCharacterObject(bool isCharacter, string id, Vector3 position, Vector3 eulerAngles, float scale)
		{
			ClearPreviewObject();
			var prefab = NexusResources.Load((isCharacter ? "Run/Character/" : "Run/Pet/") + id) as GameObject;
			previewObject = prefab != null ? Object.Instantiate(prefab) : new GameObject(id);
			previewObject.name = id;
			previewObject.transform.SetParent(root.transform, false);
			previewObject.transform.localPosition = position;
			previewObject.transform.localEulerAngles = eulerAngles;
			previewObject.transform.localScale = Vector3.one * scale;
		}
	}

	/// <summary>
	/// The runner's UI: pages and popups by GameObject name, shown with their parameters and
	/// released when hidden; a page gets the top menu panel while shown; the topmost shown window
	/// hears OnWindowUpdate every frame; and the character previews by key, each rendered into its
	/// texture.
	/// </summary>
	public class SBRunUISystem : SBRunSystemBase<SBRunUISystem>
	{
		public SBRunPanelTopMenu topMenu;

		List<SBRunNexusNGUIWindow> shownWindows = new List<SBRunNexusNGUIWindow>();

		Dictionary<string, SBRunPreviewTextureInfo> previews = new Dictionary<string, SBRunPreviewTextureInfo>();

		SBRunNexusNGUIWindow FindWindow(string name)
		{
			foreach (var root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
			{
				foreach (var window in root.GetComponentsInChildren<SBRunNexusNGUIWindow>(true))
				{
					if (window.gameObject.name == name) return window;
				}
			}
			return null;
		}

		public void ShowPopupUI(string name, bool show, object param)
		{
			var window = FindWindow(name);
			if (window == null) return;

			var page = window as SBRunNexusWindow;
			shownWindows.Remove(window);
			if (show)
			{
				window.gameObject.SetActive(true);
				window.Initialize(param);
				if (page != null) page.OnFront(topMenu, null);
				shownWindows.Add(window);
			}
			else
			{
				if (page != null) page.OnBack();
				window.Release();
				window.gameObject.SetActive(false);
			}
		}

		public void HidePageUI(string name)
		{
			ShowPopupUI(name, false, null);
		}

		void Update()
		{
			shownWindows.RemoveAll(window => window == null || !window.gameObject.activeInHierarchy);
			if (shownWindows.Count > 0) shownWindows[shownWindows.Count - 1].OnWindowUpdate(Time.deltaTime);
		}

		/// <summary>
		/// A preview camera renders the key's models into a texture shown on the UITexture.
		/// </summary>
		public SBRunPreviewTextureInfo SetTextureToPreviewCamera(string key, UITexture texture, int width, int height, float scale)
		{
			ReleasePreview(key);
			var root = new GameObject("Preview_" + key, typeof(Camera));
			root.transform.SetParent(transform, false);
			var camera = root.GetComponent<Camera>();
			camera.targetTexture = new RenderTexture { name = key };
			texture.mainTexture = camera.targetTexture;
			var preview = new SBRunPreviewTextureInfo { root = root };
			previews[key] = preview;
			return preview;
		}

		public void OnBackPreview(string key)
		{
			SBRunPreviewTextureInfo preview;
			if (previews.TryGetValue(key, out preview)) preview.root.SetActive(false);
		}

		public void OnFrontPreview(string key, bool isReset)
		{
			SBRunPreviewTextureInfo preview;
			if (previews.TryGetValue(key, out preview)) preview.root.SetActive(true);
		}

		public void ReleasePreview(string key)
		{
			SBRunPreviewTextureInfo preview;
			if (!previews.TryGetValue(key, out preview)) return;
			previews.Remove(key);
			preview.root.GetComponent<Camera>().targetTexture.Release();
			Destroy(preview.root);
		}
	}

	/// <summary>
	/// The tutorial in progress, if any ("0" or empty for none).
	/// </summary>
	public class SBRunTutorialManager : SBRunSystemBase<SBRunTutorialManager>
	{
		[SerializeField]
		string progressingTutorialID;

		public string GetProgressingTutorialID()
		{
			return progressingTutorialID;
		}
	}
}

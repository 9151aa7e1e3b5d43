using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every popup shown by GUIPopUpLayer. The layer stacks inactive popups at ZPosition-100,
/// -200, ... and keeps the active one in the front band at or below -500, which its
/// GetMinimumZPosition skips. More negative z is nearer the GUI camera.
/// Subclasses declare their own Init, InitButtons, Start, Update and LateUpdate, so none of those
/// names is used here.
/// </summary>
public class GUIPopUp : MonoBehaviour {
	/// <summary>
	/// Local z of the active (front-most) popup.
	/// </summary>
	private const float ACTIVE_Z_POSITION = -500f;
	/// <summary>
	/// Local z of the full-screen blocker: just behind the popup's own content, which sits at 0
	/// and nearer.
	/// </summary>
	private const float BLOCKER_Z_POSITION = 10f;
	/// <summary>
	/// The hide animation lasts this many unscaled seconds, or at most HIDE_ANIMATION_MAX_FRAMES
	/// frames, so it finishes while Time.timeScale is 0 (the pause popup closes before unpausing).
	/// </summary>
	private const float HIDE_ANIMATION_TIME = 0.15f;
	private const int HIDE_ANIMATION_MAX_FRAMES = 10;

	/// <summary>
	/// Current page of the popup's paged scroll list; popups without a list ignore it.
	/// </summary>
	public int scrollListPage;
	/// <summary>
	/// True while a show or hide animation runs; the layer waits for it before opening another.
	/// </summary>
	public bool isPlayingAnimation;

	private GameObject guiBlocker;

	public GUIPopUp()
	{
	}

	public void SetZ(float z)
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, pos.y, z);
	}

	/// <summary>
	/// Brings the popup to the front of the stack again, in front of the popups stacked behind it,
	/// so its controls (and its blocker, which covers everything behind) take the input.
	/// </summary>
	public void SetActive()
	{
		SetZ(ACTIVE_Z_POSITION);
	}

	/// <summary>
	/// A short pause on unscaled time before the layer destroys the popup. Waits on frames and
	/// Time.realtimeSinceStartup only, never on scaled time.
	/// </summary>
	public IEnumerator PlayHideAnimation()
	{
		isPlayingAnimation = true;
		float startTime = Time.realtimeSinceStartup;
		int frames = 0;
		while (frames < HIDE_ANIMATION_MAX_FRAMES && Time.realtimeSinceStartup - startTime < HIDE_ANIMATION_TIME){
			frames++;
			yield return null;
			// The popup may have been destroyed meanwhile (CloseActivePopUpInstant).
			if (this == null){
				yield break;
			}
		}
		isPlayingAnimation = false;
	}

	/// <summary>
	/// A full-screen blank button behind the popup's content that swallows every tap, so the GUI
	/// behind the popup gets none.
	/// </summary>
	public void BlockGUIBehind()
	{
		CreateGUIBlocker();
	}

	/// <summary>
	/// The same blocker, darkened with a semi-transparent black.
	/// </summary>
	public void BlackGUIBehind()
	{
		GameObject blocker = CreateGUIBlocker();
		Renderer blackRenderer = blocker.renderer;
		if (blackRenderer == null){
			blackRenderer = blocker.AddComponent<Renderer>();
		}
		blackRenderer.material.color = new Color(0f, 0f, 0f, 0.6f);
	}

	/// <summary>
	/// Created once per popup and shared by BlockGUIBehind and BlackGUIBehind.
	/// </summary>
	private GameObject CreateGUIBlocker()
	{
		if (guiBlocker == null){
			guiBlocker = new GameObject("gui_blocker");
			guiBlocker.transform.parent = transform;
			guiBlocker.transform.localPosition = new Vector3(0f, 0f, BLOCKER_Z_POSITION);
			guiBlocker.transform.localScale = new Vector3(1f, 1f, 1f);
			guiBlocker.layer = gameObject.layer;

			UIButton blockerButton = guiBlocker.AddComponent<UIButton>();
			blockerButton.SetSize(GfxSettings.Instance().GetScreenWidth(), GfxSettings.Instance().GetScreenHeight());
			blockerButton.NeedTapSound = false;
			blockerButton.SetInputDelegate(OnGUIBlockerInput);
		}
		return guiBlocker;
	}

	/// <summary>
	/// Swallows the tap and does nothing.
	/// </summary>
	private void OnGUIBlockerInput(ref POINTER_INFO ptr)
	{
	}
}

/*
 * Shows the purchase and reward screen as a popup with a horizontally scrolling list of offer
 * cards and a coin counter. Init checks connectivity, wires the buttons, builds the card list
 * through ReInit, blocks input behind the popup and lays out the fixed controls. ReInit filters
 * the package catalogue, works out the page count for three cards per page and clamps the current
 * page. It then creates one card per package and adds them to the scroll list at the end of the
 * frame. A swipe moves one page and starts a timer that Update uses to scroll to the same page
 * again about a second later. listEmb holds the current cards so Refresh can update their labels
 * and the coin count after a purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IAP_Screen : GUIPopUp
{
	/// <summary>
	/// Cards per page; also used as the divisor for the page count.
	/// </summary>
	private const int MAX_UPGRADECARD_COUNT = 3;
	public Transform right_panel;
	public UIButton btn_continue;
	public UIButton btn_coins;
	public SpriteText lbl_coins;
	public UIButton btn_move_left;
	public UIButton btn_move_right;
	public PackedSprite ps_coin_comp;
	public UIScrollList scr_list;
	public IAP_ScreenItem i_card_Facebook;
	public IAP_ScreenItem i_card_WatchVideo;
	public IAP_ScreenItem i_card_Cash;
	public IAP_ScreenItem i_card_Upgrade;
	public PageMarkers pageMarkersPrefab;
	/// <summary>
	/// Created once from the prefab in InitPageMarker, then reused on every ReInit.
	/// </summary>
	private PageMarkers pageMarkers;
	/// <summary>
	/// Zero-based index of the last page, not the number of pages.
	/// </summary>
	private int maxPageCount;
	private List<IAPPackage> AllIapPackages = new List<IAPPackage>();
	private bool isInternetreachable;
	/// <summary>
	/// Re-scroll timer in seconds: negative means idle, a swipe sets it to 0, and Update counts it
	/// up to 1.
	/// </summary>
	private float needTuUpdateCameraScrollList = -1f;
	/// <summary>
	/// Cards built by the latest SetUpgradeEmbs, which are later used by the coroutine and by
	/// Refresh.
	/// </summary>
	private List<IAP_ScreenItem> listEmb = new List<IAP_ScreenItem>();
	/// <summary>
	/// Pointer position where a drag began; Vector3.zero means no drag is being tracked.
	/// </summary>
	private Vector3 origPos = Vector3.zero;

	public IAP_Screen()
	{
	}

	public void Init()
	{
		// The store is started only when some network is reachable at the time the screen opens.
		this.isInternetreachable = (Application.internetReachability != NetworkReachability.NotReachable);
		if (this.isInternetreachable)
		{
			Gamelogic.Instance.InitStoreKit();
		}
		this.InitButtons();
		this.ReInit();
		// Called after ReInit, so the cards are already built when input behind the popup is
		// blocked.
		base.BlockGUIBehind();
		this.positionThis();
	}

	private void Update()
	{
		// After a swipe, the list is scrolled to scrollListPage again once a second has passed,
		// with a one-second scroll.
		if (this.needTuUpdateCameraScrollList >= 0f)
		{
			if (this.needTuUpdateCameraScrollList >= 1f)
			{
				// Resetting to -1 before adding deltaTime leaves the timer negative again, so the
				// extra scroll happens once per swipe.
				this.needTuUpdateCameraScrollList = -1f;
				if (this.scr_list != null)
				{
					this.scr_list.ScrollToItem(this.scrollListPage, 1f);
				}
			}
			this.needTuUpdateCameraScrollList += Time.deltaTime;
		}
	}

	private void InitButtons()
	{
		this.btn_continue.SetInputDelegate(new EZInputDelegate(this.OnBtn_Continue_Input));
		this.btn_move_left.SetInputDelegate(new EZInputDelegate(this.OnBtn_Left_Input));
		this.btn_move_right.SetInputDelegate(new EZInputDelegate(this.OnBtn_Right_Input));
		// The arrow buttons are wired but hidden, so swiping is the visible way to change page.
		this.btn_move_left.gameObject.SetActive(false);
		this.btn_move_right.gameObject.SetActive(false);
	}

	public void ReInit()
	{
		this.needTuUpdateCameraScrollList = -1f;
		this.maxPageCount = 0;
		this.AllIapPackages = this.GetIapPackageList();
		if (this.AllIapPackages != null)
		{
			// Example: 7 packages give 7/3 = 2 with remainder 1, so pages 0 to 2. 6 packages give
			// 2, and the zero remainder lowers it to 1 for pages 0 and 1. 0 packages leave it at
			// 0.
			this.maxPageCount = this.AllIapPackages.Count / MAX_UPGRADECARD_COUNT;
			if (this.maxPageCount > 0 && this.AllIapPackages.Count % MAX_UPGRADECARD_COUNT == 0)
			{
				this.maxPageCount--;
			}
		}
		// Keeps a page from an earlier open inside the new range when the package count has
		// shrunk.
		if (this.scrollListPage < 0)
		{
			this.scrollListPage = 0;
		}
		if (this.scrollListPage > this.maxPageCount)
		{
			this.scrollListPage = this.maxPageCount;
		}
		// Must run before positionIOS, which moves pageMarkers and would fail if it were still
		// null.
		this.InitPageMarker();
		this.positionIOS();
		this.SetUpgradeEmbs();
		this.positionIOS();
		this.UpdateLabels();
	}

	private void SetUpgradeEmbs()
	{
		// Drops the old references and clears the scroll list before new cards are made, so cards
		// from an earlier ReInit are not added twice.
		this.listEmb.Clear();
		if (this.scr_list != null)
		{
			this.scr_list.ClearList(true);
		}
		if (this.AllIapPackages != null && this.AllIapPackages.Count > 0)
		{
			for (int i = 0; i < this.AllIapPackages.Count; i++)
			{
				IAP_ScreenItem card = null;
				// The card prefab is chosen by package ID, and every ID without its own prefab
				// gets the cash card.
				switch (this.AllIapPackages[i].ID)
				{
				case IAPPackage.eIDs.facebook:
					card = (UnityEngine.Object.Instantiate(this.i_card_Facebook) as IAP_ScreenItem);
					break;
				case IAPPackage.eIDs.watchVideo:
					card = (UnityEngine.Object.Instantiate(this.i_card_WatchVideo) as IAP_ScreenItem);
					break;
				case IAPPackage.eIDs.upgradePack:
					card = (UnityEngine.Object.Instantiate(this.i_card_Upgrade) as IAP_ScreenItem);
					break;
				default:
					card = (UnityEngine.Object.Instantiate(this.i_card_Cash) as IAP_ScreenItem);
					break;
				}
				card.Init(this.AllIapPackages[i]);
				this.listEmb.Add(card);
			}
			// The coroutine runs on Gamelogic's instance, so it does not depend on this popup's
			// own coroutine state.
			Gamelogic.Instance.StartCoroutine(this.SetUpgradeEmbs2());
		}
	}

	private IEnumerator SetUpgradeEmbs2()
	{
		// Waiting for the end of the frame lets the new card instances finish setting up before
		// they go into the scroll list.
		yield return new WaitForEndOfFrame();
		foreach (IAP_ScreenItem card in this.listEmb)
		{
			this.scr_list.AddItem(card.GetComponent<UIListItemContainer>());
			card.SetEZGUIImmune();
		}
		yield break;
	}

	public void UpdateLabels()
	{
		// The label always shows the saved cash total, read fresh on every call.
		this.lbl_coins.Text = string.Empty + Gamelogic.Me.saveData.Cash;
	}

	private void InitPageMarker()
	{
		if (this.pageMarkers == null)
		{
			// The marker is parented to this popup, so it moves and is destroyed together with it.
			this.pageMarkers = (UnityEngine.Object.Instantiate(this.pageMarkersPrefab) as PageMarkers);
			this.pageMarkers.transform.parent = base.transform;
		}
		this.pageMarkers.Init(this.maxPageCount, this.scr_list, this);
	}

	private List<IAPPackage> GetIapPackageList()
	{
		List<IAPPackage> list = new List<IAPPackage>();
		foreach (IAPPackage package in IAPPackage.iapPackages)
		{
			switch (package.ID)
			{
			case IAPPackage.eIDs.facebook:
				// The Facebook offer appears only until its one-time reward has been claimed, and
				// the upgrade pack only while some upgrade is still missing.
				if (!Gamelogic.Me.saveData.IsShowFacebookPage)
				{
					list.Add(package);
				}
				break;
			case IAPPackage.eIDs.upgradePack:
				if (!Gamelogic.Me.HasUserAllUpgrade())
				{
					list.Add(package);
				}
				break;
			default:
				list.Add(package);
				break;
			}
		}
		return list;
	}

	private void positionThis()
	{
		// Positions are measured from the screen centre. For example, at a screen height of 640
		// the half height is 320, which puts the arrow buttons at y = -210 and the continue button
		// at y = -260.
		float halfWidth = GfxSettings.Instance().GetScreenWidth() / 2f;
		float halfHeight = GfxSettings.Instance().GetScreenHeight() / 2f;
		this.right_panel.localPosition = new Vector3(0f, 0f, -20f);
		this.btn_move_left.transform.localPosition = new Vector3(-50f, -halfHeight + 110f, -2f);
		this.btn_move_right.transform.localPosition = new Vector3(50f, -halfHeight + 110f, -2f);
		this.btn_continue.transform.localPosition = new Vector3(-halfWidth + 80f, -halfHeight + 60f, -2f);
		this.ps_coin_comp.transform.localPosition = new Vector3(0f, -halfHeight + 50f, -2f);
	}

	public void Refresh()
	{
		// Only updates the labels of the existing cards; it does not re-filter the packages.
		foreach (IAP_ScreenItem card in this.listEmb)
		{
			if (card != null)
			{
				card.ReInit();
			}
		}
		this.UpdateLabels();
	}

	private void positionIOS()
	{
		GfxSettings.eVersionType version = GfxSettings.Instance().GetVersion();
		// Each of the three known device types sets the list offset, the visible area and the
		// marker position. Any other version leaves them as they are.
		if (version != GfxSettings.eVersionType.iPhone5)
		{
			if (version != GfxSettings.eVersionType.iPhone)
			{
				if (version == GfxSettings.eVersionType.iPad)
				{
					this.scr_list.transform.localPosition = new Vector3(0f, 40f, 1f);
					this.scr_list.viewableArea = new Vector2(1024f, 640f);
					this.pageMarkers.transform.localPosition = new Vector3(-100f, -10330f, -1f);
				}
			}
			else
			{
				this.scr_list.transform.localPosition = new Vector3(0f, 65f, 1f);
				this.scr_list.viewableArea = new Vector2(960f, 640f);
				this.pageMarkers.transform.localPosition = new Vector3(-100f, -10300f, -1f);
			}
		}
		else
		{
			this.scr_list.transform.localPosition = new Vector3(0f, 65f, 1f);
			this.scr_list.viewableArea = new Vector2(1136f, 640f);
			this.pageMarkers.transform.localPosition = new Vector3(-100f, -10300f, -1f);
		}
	}

	private void OnBtn_Continue_Input(ref POINTER_INFO ptr)
	{
		POINTER_INFO.INPUT_EVENT evt = ptr.evt;
		if (evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
			{
				return;
			}
			// Closing goes through the popup layer, which removes whichever popup is active.
			Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
		}
	}

	private void OnBtn_Left_Input(ref POINTER_INFO ptr)
	{
		POINTER_INFO.INPUT_EVENT evt = ptr.evt;
		if (evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
			{
				return;
			}
			// Steps the normalized scroll position by 1/(Count-2). For example, 5 packages move it
			// by a third on each tap.
			if (this.scr_list.ScrollPosition > 0.05f)
			{
				this.scr_list.ScrollListTo(this.scr_list.ScrollPosition - 1f / (float)(this.AllIapPackages.Count - 2));
			}
		}
	}

	private void OnBtn_Right_Input(ref POINTER_INFO ptr)
	{
		POINTER_INFO.INPUT_EVENT evt = ptr.evt;
		if (evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
			{
				return;
			}
			if (this.scr_list.ScrollPosition < 1.1f)
			{
				this.scr_list.ScrollListTo(this.scr_list.ScrollPosition + 1f / (float)(this.AllIapPackages.Count - 2));
			}
		}
	}

	private void OnBtn_Bgr_Input(ref POINTER_INFO ptr)
	{
		POINTER_INFO.INPUT_EVENT evt = ptr.evt;
		if (evt != POINTER_INFO.INPUT_EVENT.DRAG)
		{
			if (evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF || evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
			{
				// A release with no recorded drag start is ignored, so a plain tap does not change
				// the page.
				if (this.origPos != Vector3.zero)
				{
					Vector3 devicePos = ptr.devicePos;
					float deltaX = devicePos.x - this.origPos.x;
					// Clearing the stored position first means the next drag records a new
					// starting point.
					this.origPos = Vector3.zero;
					// Dragging left (a negative deltaX) moves to the next page, and any other
					// direction moves to the previous one. Both stop at the ends of the range.
					if (deltaX < 0f)
					{
						if (this.scrollListPage < this.maxPageCount)
						{
							this.scrollListPage++;
							this.scr_list.ScrollToItem(this.scrollListPage, 1.5f);
							this.pageMarkers.SetPage(this.scrollListPage);
							this.needTuUpdateCameraScrollList = 0f;
						}
					}
					else if (this.scrollListPage > 0)
					{
						this.scrollListPage--;
						this.scr_list.ScrollToItem(this.scrollListPage, 1.5f);
						this.pageMarkers.SetPage(this.scrollListPage);
						this.needTuUpdateCameraScrollList = 0f;
					}
				}
			}
		}
		else if (this.origPos == Vector3.zero)
		{
			// Only the first DRAG event of a gesture is recorded. Later drag events keep that
			// starting point.
			this.origPos = ptr.devicePos;
		}
	}
}

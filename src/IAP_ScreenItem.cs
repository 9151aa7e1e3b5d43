/*
 * Shows one offer card and handles its buy button. Init stores the package, wires the button,
 * shows the artwork for cash packs and fills in the labels. ReInit only refreshes the labels. On a
 * tap, the package ID decides the action: a one-time Facebook reward, a rewarded video, or a store
 * purchase. Each of these first checks that the network is reachable.
 */
using Prime31;
using System;
using UnityEngine;

public class IAP_ScreenItem : MonoBehaviour
{
	public UIButton btn_bgr;
	public UIButton btn_buy;
	public SpriteText lbl_iap_name;
	public SpriteText lbl_iap_realValue;
	public SpriteText lbl_iap_cashPlus;
	public PackedSprite ps_pack_small;
	public PackedSprite ps_pack_normal;
	public PackedSprite ps_pack_big;
	public PackedSprite ps_pack_giant;
	public PackedSprite ps_save_15;
	public PackedSprite ps_save_20;
	public PackedSprite ps_save_30;
	public PackedSprite ps_save_50;
	public PackedSprite ps_kred;
	private IAPPackage iapPackage;
	private static Action<int> cv;

	public IAP_ScreenItem()
	{
	}

	public void Init(IAPPackage iapPackage_)
	{
		// Must be set before the other steps, because all of them read iapPackage.
		this.iapPackage = iapPackage_;
		this.InitButtons();
		this.SetPackComponent();
		this.ReInit();
	}

	public void ReInit()
	{
		this.SetLabels();
	}

	private void InitButtons()
	{
		this.btn_buy.SetInputDelegate(new EZInputDelegate(this.OnBtn_Buy_Input));
	}

	public void SetEZGUIImmune()
	{
		this.lbl_iap_name.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
		this.lbl_iap_cashPlus.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
		this.lbl_iap_realValue.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
	}

	private void SetLabels()
	{
		this.lbl_iap_name.Text = this.iapPackage.Name;
		// A non-positive CashPlus or RealValue leaves its label empty. Otherwise the text starts
		// with a colour prefix, and the price also gets "$ ".
		this.lbl_iap_cashPlus.Text = ((this.iapPackage.CashPlus <= 0) ? string.Empty : (Smile.FONT_COLOR_IAP_DATA + string.Empty + this.iapPackage.CashPlus));
		this.lbl_iap_realValue.Text = ((this.iapPackage.RealValue <= 0f) ? string.Empty : (Smile.FONT_COLOR_IAP_REALVALUE + "$ " + this.iapPackage.RealValue + string.Empty));
	}

	private void SetPackComponent()
	{
		// The ps_kred sprite is hidden on every card when it is assigned.
		if (this.ps_kred != null)
		{
			this.ps_kred.gameObject.SetActive(false);
		}
		if (this.iapPackage.ID == IAPPackage.eIDs.smallPack || this.iapPackage.ID == IAPPackage.eIDs.normalPack || this.iapPackage.ID == IAPPackage.eIDs.bigPack || this.iapPackage.ID == IAPPackage.eIDs.giantPack)
		{
			// All pack and saving sprites are first pushed far back to z = 10000 to hide them.
			// Then the selected pack is brought forward to z = -1.
			this.ps_pack_small.transform.localPosition = new Vector3(0f, 0f, 10000f);
			this.ps_pack_normal.transform.localPosition = new Vector3(0f, 0f, 10000f);
			this.ps_pack_big.transform.localPosition = new Vector3(0f, 0f, 10000f);
			this.ps_pack_giant.transform.localPosition = new Vector3(0f, 0f, 10000f);
			this.ps_save_15.transform.localPosition = new Vector3(0f, 0f, 10000f);
			this.ps_save_20.transform.localPosition = new Vector3(0f, 0f, 10000f);
			this.ps_save_30.transform.localPosition = new Vector3(0f, 0f, 10000f);
			this.ps_save_50.transform.localPosition = new Vector3(0f, 0f, 10000f);
			switch (this.iapPackage.ID)
			{
			case IAPPackage.eIDs.smallPack:
				this.ps_pack_small.transform.localPosition = new Vector3(6f, -14f, -1f);
				break;
			case IAPPackage.eIDs.normalPack:
				this.ps_pack_normal.transform.localPosition = new Vector3(6f, -14f, -1f);
				break;
			case IAPPackage.eIDs.bigPack:
				this.ps_pack_big.transform.localPosition = new Vector3(6f, -14f, -1f);
				// Only the big and giant packs show a saving badge, 20 and 50 respectively.
				this.ps_save_20.transform.localPosition = new Vector3(0f, 0f, -1f);
				break;
			case IAPPackage.eIDs.giantPack:
				this.ps_pack_giant.transform.localPosition = new Vector3(6f, -14f, -1f);
				this.ps_save_50.transform.localPosition = new Vector3(0f, 0f, -1f);
				break;
			}
		}
	}

	private void OnBtn_Buy_Input(ref POINTER_INFO ptr)
	{
		POINTER_INFO.INPUT_EVENT evt = ptr.evt;
		if (evt == POINTER_INFO.INPUT_EVENT.RELEASE || evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			if (!((UIButton)ptr.targetObj).IsReleaseEnabled)
			{
				return;
			}
			switch (this.iapPackage.ID)
			{
			case IAPPackage.eIDs.facebook:
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					this.OpenFacebookPage();
					// The reward is granted only while the flag is unset, so reopening the page
					// does not pay twice. The upgrade screen and this screen are then refreshed to
					// show the new cash.
					if (!Gamelogic.Me.saveData.IsShowFacebookPage)
					{
						Gamelogic.Me.saveData.Cash += this.iapPackage.CashPlus;
						Gamelogic.Me.saveData.IsShowFacebookPage = true;
						GUIPopUpLayer.Instance.ReInitUpgrade();
						GUIPopUpLayer.Instance.RefreshIAP_Screen();
					}
				}
				else
				{
					Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowPopupOK("Please, check your internet connection!"));
				}
				break;
			case IAPPackage.eIDs.watchVideo:
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					if (AdColony.IsV4VCAvailable())
					{
						// Only an offer is started here. No cash is added in this handler.
						AdColony.OfferV4VC(false);
					}
					else
					{
						Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowPopupOK("No video advertisment is available, please try again later!"));
					}
				}
				else
				{
					Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowPopupOK("Please, check your internet connection!"));
				}
				break;
			default:
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					// A tap that has to initialize the store or show the login does not buy
					// anything, so the player must tap again once that is done.
					if (!Swarm.isInitialized())
					{
						Swarm.init(Gamelogic.SWARMID, Gamelogic.SWARMAUTH);
					}
					else if (!Swarm.isLoggedIn() || !Swarm.isEnabled())
					{
						Swarm.showLogin();
					}
					else
					{
						SwarmStore.addCoinProvider(SwarmStore.CoinProvider.GOOGLE_PLAY);
						// The callback passes the returned value to IAPPackage.CheckInventory,
						// which handles the outcome.
						SwarmStore.purchaseItemListing(this.iapPackage.IAP_ID, delegate(int i)
						{
							IAPPackage.CheckInventory(i);
						});
					}
				}
				else
				{
					Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowPopupOK("Please, check your internet connection!"));
				}
				break;
			}
		}
	}

	private void OpenFacebookPage()
	{
		Application.OpenURL("http://www.facebook.com/examplestudio");
	}
}

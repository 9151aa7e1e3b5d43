/*
 * Lays out one set of offer cards side by side inside a list item container. Init destroys any
 * cards from an earlier call, then creates one card per package, picking its prefab by package ID,
 * makes it a child of the container and places it along a row whose spacing depends on the device
 * type. ReInit and SetEZGUIImmune pass the matching call on to each live card, and positionIOS
 * sizes the background button for the device.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IAP_ScreenEmb : MonoBehaviour
{
	public UIButton btn_bgr;
	public IAP_ScreenItem i_card_Facebook;
	public IAP_ScreenItem i_card_WatchVideo;
	public IAP_ScreenItem i_card_Cash;
	public IAP_ScreenItem i_card_Upgrade;
	/// <summary>
	/// The cards owned by this container, which Init destroys and rebuilds.
	/// </summary>
	private List<IAP_ScreenItem> upgradeCardList = new List<IAP_ScreenItem>();
	private List<IAPPackage> _iapPackages;
	public UIListItemContainer listItemContainer;

	public IAP_ScreenEmb()
	{
	}

	public void Init(List<IAPPackage> iapPackages)
	{
		this.positionIOS();
		this._iapPackages = iapPackages;
		// Destroying the old cards first keeps them from piling up when Init is called again on
		// the same container.
		foreach (IAP_ScreenItem card in this.upgradeCardList)
		{
			UnityEngine.Object.Destroy(card.gameObject);
		}
		this.upgradeCardList.Clear();
		if (iapPackages != null)
		{
			for (int i = 0; i < iapPackages.Count; i++)
			{
				IAP_ScreenItem card = null;
				switch (iapPackages[i].ID)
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
				card.Init(iapPackages[i]);
				this.listItemContainer.MakeChild(card.gameObject);
				// These defaults apply to device types other than the three checked below.
				float firstX = -266f;
				float stepX = 266f;
				float y = 0f;
				GfxSettings.eVersionType version = GfxSettings.Instance().GetVersion();
				if (version != GfxSettings.eVersionType.iPhone5)
				{
					if (version != GfxSettings.eVersionType.iPhone)
					{
						if (version == GfxSettings.eVersionType.iPad)
						{
							firstX = -215f;
							stepX = 215f;
							y = 0f;
						}
					}
					else
					{
						firstX = -215f;
						stepX = 215f;
						y = 0f;
					}
				}
				else
				{
					firstX = -245f;
					stepX = 245f;
					y = 0f;
				}
				// Card i sits at firstX + i*stepX. On iPhone5 the three cards land at x = -245, 0
				// and 245. Any further card keeps going right.
				card.transform.localPosition = new Vector3(firstX + (float)i * stepX, y, -0.01f);
				this.upgradeCardList.Add(card);
			}
		}
	}

	public void ReInit()
	{
		if (this.upgradeCardList != null)
		{
			foreach (IAP_ScreenItem card in this.upgradeCardList)
			{
				if (card != null)
				{
					card.ReInit();
				}
			}
		}
	}

	public void SetEZGUIImmune()
	{
		// The background button goes to the named immune layer, and the cards do the same for
		// their labels.
		this.btn_bgr.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
		if (this.upgradeCardList != null)
		{
			foreach (IAP_ScreenItem card in this.upgradeCardList)
			{
				if (card != null)
				{
					card.SetEZGUIImmune();
				}
			}
		}
	}

	private void positionIOS()
	{
		GfxSettings.eVersionType version = GfxSettings.Instance().GetVersion();
		if (version != GfxSettings.eVersionType.iPhone5)
		{
			if (version != GfxSettings.eVersionType.iPhone)
			{
				if (version == GfxSettings.eVersionType.iPad)
				{
					// Device types other than these three keep the button size set in the prefab.
					this.btn_bgr.SetSize(650f, 640f);
				}
			}
			else
			{
				this.btn_bgr.SetSize(650f, 640f);
			}
		}
		else
		{
			this.btn_bgr.SetSize(730f, 640f);
		}
	}
}

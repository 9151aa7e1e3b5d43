using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A single upgrade listitem in the upgrade dialog
/// </summary>
public class UpgradeGUIItem : MonoBehaviour
{
    public UIButton btn_bgr;
    public PackedSprite btn_bgr_locked;
    public UIButton btn_buy;
    public SpriteText lbl_upgr_name;
    public SpriteText lbl_upgr_desc;
    public SpriteText lbl_upgr_value;
    public GameObject pb_upgr;

    public List<UIProgressBar> upgradeTags;

    public PackedSprite ps_maxed;

    public List<UpgradeIcon> iconPrefabs;

    private Upgrade upgrade;
    private bool IsMaxed;
    private UpgradeIcon icon;

    /// <summary>
    /// Initializes the list item
    /// </summary>
    public void Init( Upgrade upgrade_ )
    {
        upgrade = upgrade_;

        InitButtons();
        InitProgressBar();
        InitIcon();
        // Init-only steps run first and once; ReInit runs again after every purchase, so
        // registering handlers or instantiating the icon there would repeat.
        ReInit();        
    }

    /// <summary>
    /// ReInitializes the list item
    /// </summary>
    public void ReInit()
    {
        IsMaxed = upgrade.IsMaxed();

        SetLabels();
        SetProgressBar();
        SetLockedComps();
        SetMaxed();
        SetIcon();
        SetBuyButton();

        // Also refreshes the shared popup labels, so every ReInit call updates them.
        GUIPopUpLayer.Instance.UpdateUpgradeGUILabels();
    }   

    /// <summary>
    /// Initializes the buy button
    /// </summary>
    private void InitButtons()
    {
        btn_buy.SetInputDelegate(OnBtn_Buy_Input);
        // The row background and the buy button share one handler, so tapping anywhere on the row
        // attempts the purchase.
        btn_bgr.SetInputDelegate(OnBtn_Buy_Input);
    }

    /// <summary>
    /// Sets this component to ezgui immune
    /// </summary>
    public void SetEZGUIImmune()
    {
        lbl_upgr_name.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
        lbl_upgr_desc.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
        lbl_upgr_value.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
        pb_upgr.layer = LayerMask.NameToLayer("EZGUI Immune");
    }

    /// <summary>
    /// Sets the labels of the list item
    /// </summary>
    private void SetLabels()
    {
        lbl_upgr_name.Text = upgrade.Name;

        if(!IsMaxed)
        {
            bool canBuy = Gamelogic.Me.CanUpgrade(upgrade.GetUpgradeType);
            lbl_upgr_value.Text = (canBuy ? Smile.FONT_COLOR_UPGRADE_VALUE : Smile.FONT_COLOR_GRAY) +
                Smile.NBSP + upgrade.Price + Smile.NBSP;
            // Prices of five or more digits get a smaller character size.
            if(upgrade.Price >=10000)
            {
                lbl_upgr_value.SetCharacterSize(27);
            }
        }
        else
        {
            lbl_upgr_value.Text = Smile.NBSP;
        }

        lbl_upgr_desc.Text = Smile.FONT_COLOR_UPGRADE_DESCRIPTION + Smile.NBSP + upgrade.Description;
    }

    /// <summary>
    /// Initializes the upgrade progress bar
    /// </summary>
    private void InitProgressBar()
    {
        //initializes the progress bar steps

        int maxCount = upgrade.MaxLevel;

        float xStep = 18;
        // Tags sit 2 * xStep apart and are centred on 0. Example: MaxLevel 3 gives xPos -36 and
        // tags at -36, 0, 36. upgradeTags must hold at least MaxLevel entries.
        float xPos = -(float)(maxCount - 1) * xStep;

        for (int i = 0; i < upgrade.MaxLevel; i++) //only display used icons
        {
            upgradeTags[i].transform.localPosition = new Vector3(xPos + (float)(i * 2) * xStep, 0, -1);
        }
        for (int i = upgrade.MaxLevel; i < upgradeTags.Count; i++) //not used icons get moved away from the screen
        {
            // Unused tags are parked at y 10000 instead of being deactivated.
            upgradeTags[i].transform.localPosition = new Vector3(0, 10000, -1);
        }
    }

    /// <summary>
    /// Sets the current upgrade progress bar state
    /// </summary>
    private void SetProgressBar()
    {
        // set progress
        for (int i = 0; i < upgrade.MaxLevel; ++i)
        {
            // Example: Level 2 of MaxLevel 4 fills tags 0 and 1 and leaves tags 2 and 3 empty.
            upgradeTags[i].Value = upgrade.Level > i ? 1 : 0;
        }
    }

    /// <summary>
    /// Sets graphic components that are displayed when the upgrade is (not) locked.
    /// </summary>
    private void SetLockedComps()
    {
        // Exactly one of the two backgrounds sits at the origin; the other is parked at y 10000.
        btn_bgr.transform.localPosition = !Gamelogic.Me.IsUpgradeLocked(upgrade.GetUpgradeType) ? new Vector3(0, 0, -3) : new Vector3(0, 10000, -3);
        btn_bgr_locked.transform.localPosition = Gamelogic.Me.IsUpgradeLocked(upgrade.GetUpgradeType) ? new Vector3(0, 0, -3) : new Vector3(0, 10000, -3);
    }

    /// <summary>
    /// Sets graphic components that are displayed when the upgrade is maxed
    /// </summary>
    private void SetMaxed()
    {
        // The progress bar and the maxed sprite swap the same spot (0, -25, -2); the hidden one is
        // pushed to z 20000.
        pb_upgr.transform.localPosition = IsMaxed ? new Vector3(0, 0, 20000) : new Vector3(0, -25, -2);
        ps_maxed.transform.localPosition = IsMaxed ? new Vector3(0, -25, -2) : new Vector3(0, 0, 20000);
    }

    /// <summary>
    /// Initializes the upgrade icon
    /// </summary>
    private void InitIcon()
    {
        // The loop has no break, so if several prefabs share the type, each is instantiated and
        // only the last is kept in icon. With no match, icon stays null and SetIcon does nothing.
        for (int i = 0; i < iconPrefabs.Count; i++)
        {            
            if (iconPrefabs[i].type == upgrade.GetUpgradeType) //corresponding icon was found
            {
                icon = Instantiate(iconPrefabs[i]) as UpgradeIcon;
                icon.transform.parent = this.transform;
                icon.transform.localPosition = new Vector3(6, 135, -20);
            }
        }
    }

    /// <summary>
    /// Sets the current state of the upgrade icon
    /// </summary>
    private void SetIcon()
    {
        if (icon != null)
            icon.GetComponent<UIButton>().SetControlState(Gamelogic.Me.IsUpgradeLocked(upgrade.GetUpgradeType) ? UIButton.CONTROL_STATE.DISABLED : UIButton.CONTROL_STATE.NORMAL);
    }

    /// <summary>
    /// Sets the current state of the buy button
    /// </summary>
    private void SetBuyButton()
    {
        if (btn_buy != null)
        {
            if (upgrade.IsMaxed())
            {
                btn_buy.gameObject.SetActive(false);
            }
            else
            {
                btn_buy.gameObject.SetActive(true);
                btn_buy.SetControlState(!Gamelogic.Me.CanUpgrade(upgrade.GetUpgradeType) ? UIButton.CONTROL_STATE.DISABLED : UIButton.CONTROL_STATE.NORMAL);
            }
        }
    }

    private void OnBtn_Buy_Input( ref POINTER_INFO ptr )
    {
        POINTER_INFO.INPUT_EVENT evt = ptr.evt;  

		if ( evt == POINTER_INFO.INPUT_EVENT.TAP )
        {            
            // The cast assumes both delegates sit on UIButtons. A tap is ignored while that
            // button's release is disabled.
            if ( !(ptr.targetObj as UIButton).IsReleaseEnabled )
                return;

            // check if maxed
            if ( upgrade.IsMaxed() )
                return;

            int Price = upgrade.Price;            

            // visualize
            if ( Gamelogic.Me.DoUpgrade( upgrade.GetUpgradeType ) )
            {
                ReInit();                
                GUIPopUpLayer.Instance.ReInitUpgrade();

                // track for google analytics
                Gamelogic.Me.saveData.UpgradeBoughtCounter++;
                // The counter is incremented before tracking, so the first purchase reports 1. The
                // label is the name with newlines turned into spaces, then "_" and the new level,
                // e.g. "Speed Boost_3".
                GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.shop, GoogleAnalytics.eGAEventCategories.shop, GoogleAnalytics.eGAEventActions.shop_buyUpgrade, ""+upgrade.Name.Replace("\n", " ")+"_"+upgrade.Level, Gamelogic.Me.saveData.UpgradeBoughtCounter);
                if (Gamelogic.Me.HasUserAllUpgrade()) {
                    HeyzapLib.unlockAchievement("hYU");
                }
            }
            else
            {
                // The coroutine runs on Gamelogic.Instance, not on this list item.
                Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowIAP_Screen()); 
            }
        }
    }
}

/*
 * Builds a horizontal row of upgrade cards inside one scroll list container, sized and spaced for
 * the current device layout. Init can be called again: it destroys the cards from the previous
 * call before creating one card per upgrade. ReInit and SetEZGUIImmune pass their work on to every
 * card that still exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeGUIEmb : MonoBehaviour {
  public UIButton btn_bgr;
  public UpgradeGUIItem i_card;

  private List<Upgrade> _upgrades;
  List<UpgradeGUIItem> upgradeCardList = new List<UpgradeGUIItem>();
  public UIListItemContainer listItemContainer;

  public void Init(List<Upgrade> upgrades) {
    positionIOS();
    _upgrades = upgrades;

    foreach (UpgradeGUIItem card in upgradeCardList) {
      Destroy(card.gameObject);
    }
    upgradeCardList.Clear();

    if (upgrades != null) {
      for(int i = 0; i < upgrades.Count; i++) {
        UpgradeGUIItem card = Instantiate(i_card) as UpgradeGUIItem;
        card.Init(upgrades[i]);
        listItemContainer.MakeChild(card.gameObject);
        // These defaults apply to any version not listed below.
        float initLength = -266;
        float viewLength = 266f;
        float initHeight = 0f;
        switch(GfxSettings.Instance().GetVersion()) {
          case GfxSettings.eVersionType.iPhone5: {
            initLength = -245;
            viewLength = 245f;
            initHeight = 0f;
            }; break;
            case GfxSettings.eVersionType.iPhone: {
            initLength = -215;
            viewLength = 215;
            initHeight = 0;
            }; break;
            case GfxSettings.eVersionType.iPad: {
            initLength = -215;
            viewLength = 215;
            initHeight = 0;
            }; break;
        }
        // Each card sits one step to the right of the previous one: on iPhone5, cards 0, 1 and 2
        // land at x -245, 0 and 245.
        card.transform.localPosition = new Vector3(initLength + i * viewLength, initHeight, -0.01f);
        upgradeCardList.Add(card);
      }
    }
    
  }
  public void ReInit() {
    if(upgradeCardList != null) {
      foreach(UpgradeGUIItem card in upgradeCardList) {
        if(card != null) {
          card.ReInit();
        }
      }
    }
  }
  public void SetEZGUIImmune() {
    // Moves the background button onto the layer looked up by name, then does the same for each
    // card through its own method.
    btn_bgr.gameObject.layer = LayerMask.NameToLayer("EZGUI Immune");
    if(upgradeCardList != null) {
      foreach(UpgradeGUIItem card in upgradeCardList) {
        if(card != null) {
          card.SetEZGUIImmune();
        }
      }
    }
  }

  /* BEHAVIOR */
  void positionIOS() {
    // Only the background button size changes per device; other versions keep their current size.
    switch(GfxSettings.Instance().GetVersion()) {
    case GfxSettings.eVersionType.iPhone5: {
        btn_bgr.SetSize(730, 640);
        } break;
    case GfxSettings.eVersionType.iPhone: {
        btn_bgr.SetSize(650, 640);
        } break;
    case GfxSettings.eVersionType.iPad: {
        btn_bgr.SetSize(650, 640);
        } break;
    }
  }
}

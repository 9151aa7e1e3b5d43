/*
 * Shop popup that lists every enabled upgrade as a card in a paged scroll list, three cards per
 * page, with a coin count, page markers and buttons to continue, return to the main menu or open
 * the purchase screen. Init records how Continue should behave, builds the ordered upgrade list
 * and wires the buttons. It then calls ReInit, which clamps the page, sets up markers, positions
 * views and creates the cards. Cards are created at once but added to the scroll list at the end
 * of the frame by a coroutine hosted on Gamelogic. Background swipes move page by page and
 * schedule a follow-up scroll through Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UIExtentions;

public class UpgradeGUI : GUIPopUp {
  
  /// <summary>
  /// Cards per page; a page number times this gives the index of that page's first card.
  /// </summary>
  const int MAX_UPGRADECARD_COUNT = 3;

  public enum eContinueType {
    startNewGameMode,
    continueGameMode
  }
  public Transform right_panel;

  public UIButton btn_continue;
  public UIButton btn_mainmenu;
  public UIButton btn_iap;
  public UIButton btn_coins;
  public SpriteText lbl_coins;
  public PackedSprite ps_coin_comp;
  public UIButton btn_move_left;
  public UIButton btn_move_right;
  public UIScrollList scr_list;

  public UpgradeGUIItem i_card;
  
  List<Upgrade> AllUpgrade = new List<Upgrade> ();
  /// <summary>
  /// Seconds since the last swipe, or negative when idle. Update counts it up and re-scrolls to the
  /// current page once it reaches one second.
  /// </summary>
  float needTuUpdateCameraScrollList = -1f;
  
  eContinueType ContinueType;

  List<UpgradeGUIItem> listEmb = new List<UpgradeGUIItem> ();
  public PageMarkers pageMarkersPrefab;
  PageMarkers pageMarkers;
  /// <summary>
  /// Index of the last page rather than a count of pages, so it is 0 when there is one page.
  /// </summary>
  int maxPageCount = 0;
  /// <summary>
  /// Device position where the current drag began; Vector3.zero marks that no drag is being
  /// tracked.
  /// </summary>
  Vector3 origPos = Vector3.zero;
  int scrollIndex = 0;
  public void Init(eContinueType type) {
    ContinueType = type;
    AllUpgrade = GetUpgradeList();
    InitButtons();
    ReInit();
    BlockGUIBehind();
    positionThis();
    
  }
  void Update() {
    if(needTuUpdateCameraScrollList >= 0) {
      if(needTuUpdateCameraScrollList >= 1) {
        needTuUpdateCameraScrollList = -1;
        if(scr_list != null) {
          scr_list.ScrollToItem(scrollListPage * MAX_UPGRADECARD_COUNT, 1);
        }
      }
      needTuUpdateCameraScrollList += Time.deltaTime;
    }
  }
  void InitButtons() {
    btn_continue.SetInputDelegate(OnBtn_Continue_Input);
    btn_mainmenu.SetInputDelegate(OnBtn_MainMenu_Input);
    btn_iap.SetInputDelegate(OnBtn_Iap_Input);
    btn_move_left.SetInputDelegate(OnBtn_Left_Input);
    btn_move_right.SetInputDelegate(OnBtn_Right_Input);
    btn_move_left.gameObject.SetActive(false);
    btn_move_right.gameObject.SetActive(false);
    
  }
  public void ReInit() {
    needTuUpdateCameraScrollList = -1;
    maxPageCount = 0;
    if (AllUpgrade != null) {
      // Integer division plus the decrement gives the last page index. 7 upgrades give 7/3 = 2
      // with remainder 1, so pages 0 to 2. 6 give 2 with remainder 0, dropped to 1, so pages 0 and
      // 1. An empty list gives 0.
      maxPageCount = AllUpgrade.Count / MAX_UPGRADECARD_COUNT;
      if(maxPageCount > 0 && AllUpgrade.Count % MAX_UPGRADECARD_COUNT == 0) {
        maxPageCount --;
      }
    }
    // Keeps the current page inside 0..maxPageCount before the markers and scrolling use it.
    if(scrollListPage<0) {
      scrollListPage = 0;
    }
    if(scrollListPage>maxPageCount) {
      scrollListPage = maxPageCount;
    }
    // InitPageMarker must come before positionIOS, which moves pageMarkers and needs the instance
    // InitPageMarker creates.
    InitPageMarker();
    positionIOS();
    SetUpgradeEmbs();
    positionIOS();
    UpdateLabels();
    
  }

  void SetUpgradeEmbs() {
    // Empties the local list and the scroll list before building one fresh card per upgrade.
    listEmb.Clear();
    if(scr_list!=null) {
      scr_list.ClearList(true);
    }
    if (AllUpgrade != null && AllUpgrade.Count > 0) {
      for(int i = 0; i < AllUpgrade.Count; i++) {
        UpgradeGUIItem card = Instantiate(i_card) as UpgradeGUIItem;
        card.Init(AllUpgrade[i]);
        listEmb.Add(card);
      }
      
      // The coroutine is hosted on Gamelogic rather than on this popup, and listEmb is already
      // full when it starts.
      Gamelogic.Instance.StartCoroutine(SetUpgradeEmbs2());
    }
  }
  IEnumerator SetUpgradeEmbs2() {
    // Waits until the end of the current frame, then hands each card's container to the scroll
    // list and moves the card to the immune layer.
    yield return new WaitForEndOfFrame();
    foreach (UpgradeGUIItem item in listEmb) {
      scr_list.AddItem(item.GetComponent<UIListItemContainer>());
      item.SetEZGUIImmune();
    }
  }
  void InitPageMarker() {
    // Created once and parented here; later calls only re-initialise it with the new last page
    // index.
    if(pageMarkers == null) {
      pageMarkers = Instantiate(pageMarkersPrefab) as PageMarkers;
      pageMarkers.transform.parent = transform;
    }
    pageMarkers.Init(maxPageCount,scr_list, this);
  }
  List<Upgrade> GetUpgradeList() {
    // Keeps only enabled upgrades, then orders them by ascending Priority with a pairwise swap
    // sort; for example, priorities 3, 1, 2 become 1, 2, 3. Upgrades with equal Priority keep no
    // guaranteed order.
    List<Upgrade> enabledUpgrades = new List<Upgrade>();
    foreach (Upgrade item in Gamelogic.Me.upgrades.Values) {
      {
        if (item.IsEnabled) {
          enabledUpgrades.Add(item);
        }
      }
    }
    for(int j=0;j<enabledUpgrades.Count;j++) {
      for(int i=j+1;i<enabledUpgrades.Count;i++) {
        if(enabledUpgrades[j].Priority > enabledUpgrades[i].Priority) {
          Upgrade changeItem = enabledUpgrades[j];
          enabledUpgrades[j] = enabledUpgrades[i];
          enabledUpgrades[i] = changeItem;
        }
      }
    }
    return enabledUpgrades;
  }
  void SortUpgradeList() {
    if(AllUpgrade != null) {
      foreach (Upgrade item in AllUpgrade) {
        if(item.IsMaxed()) {
          item.sortIndex = 100;
        }else if(Gamelogic.Me.IsUpgradeLocked(item.GetUpgradeType)) {
          item.sortIndex = 50;
        }else {
          if(!Gamelogic.Me.CanUpgrade(item.GetUpgradeType)) {
            item.sortIndex = 30;
          }else {
            item.sortIndex = 1;
          }
        }
      }
      for(int j=0;j<AllUpgrade.Count;j++) {
        for(int i=j+1;i<AllUpgrade.Count;i++) {
          if(AllUpgrade[j].sortIndex > AllUpgrade[i].sortIndex) {
            Upgrade changeItem = AllUpgrade[j];
            AllUpgrade[j] = AllUpgrade[i];
            AllUpgrade[i] = changeItem;
          }
          if(AllUpgrade[j].sortIndex == 1 && AllUpgrade[i].sortIndex == 1) {
            if(AllUpgrade[j].Price > AllUpgrade[i].Price) {
              Upgrade changeItem = AllUpgrade[j];
              AllUpgrade[j] = AllUpgrade[i];
              AllUpgrade[i] = changeItem;
            }
          }
          if(AllUpgrade[j].sortIndex == 30 && AllUpgrade[i].sortIndex == 30) {
            if(AllUpgrade[j].Price > AllUpgrade[i].Price) {
              Upgrade changeItem = AllUpgrade[j];
              AllUpgrade[j] = AllUpgrade[i];
              AllUpgrade[i] = changeItem;
            }
          }
        }
      }
    }
    
  }
  public void UpdateLabels() {
    // Concatenating with empty strings turns the cash value into text.
    lbl_coins.Text = string.Empty + Gamelogic.Me.saveData.Cash + string.Empty;
  }
  #region position
  private void positionThis() {
    // Positions are offsets from the screen centre: with a half height of 320, the arrow buttons
    // sit at y -210 and the coin display at -270.
    float halfWidth = GfxSettings.Instance().GetScreenWidth() / 2f;
    float halfHeight = GfxSettings.Instance().GetScreenHeight() / 2f;

    right_panel.localPosition = new Vector3(0,0, - 20);
    
    btn_move_left.transform.localPosition = new Vector3(-50, - halfHeight+110, -2);
    btn_move_right.transform.localPosition = new Vector3(50, - halfHeight+110, -2);


    btn_mainmenu.transform.localPosition = new Vector3( -halfWidth + 80, -halfHeight+60, -2);
    btn_continue.transform.localPosition = new Vector3( halfWidth - 95, -halfHeight+95, -2);

    ps_coin_comp.transform.localPosition = new Vector3(0,-halfHeight +50, -2);
  }
  IEnumerator ScrollBack() {
    scr_list.ScrollToItem(maxPageCount, 0f);
    scrollListPage = maxPageCount;
    pageMarkers.SetPage(scrollListPage);
    float time = 0.6f;
    for(int i = maxPageCount - 1; i >= 0; i--) {
      scrollListPage --;
      scr_list.ScrollToItem(scrollListPage, time);
      pageMarkers.SetPage(scrollListPage);
      yield return new WaitForSeconds(time);
    }
  }
  #endregion
  /* BEHAVIOR */
  public void Refresh() {
    // Updates the existing cards and coin label in place, without rebuilding the list or changing
    // the page.
    foreach(UpgradeGUIItem card in listEmb) {
      if(card != null) {
        card.ReInit();
      }
    }
    UpdateLabels();
  }
  void positionIOS() {
    // Sets the list position and viewable area for three device layouts; any other version keeps
    // the current values.
    switch(GfxSettings.Instance().GetVersion()) {
    case GfxSettings.eVersionType.iPhone5: {
        scr_list.transform.localPosition = new Vector3(0,50,1);
        scr_list.viewableArea = new UnityEngine.Vector2(1136, 640);
        pageMarkers.transform.localPosition = new Vector3(-100, -10300, -1);
      } break;
    case GfxSettings.eVersionType.iPhone: {
        scr_list.transform.localPosition = new Vector3(0,50,1);
        scr_list.viewableArea = new UnityEngine.Vector2(960, 640);
        pageMarkers.transform.localPosition = new Vector3(-100, -10300,-1);
      } break;
    case GfxSettings.eVersionType.iPad: {
        scr_list.transform.localPosition = new Vector3(0,30,1);
        scr_list.viewableArea = new UnityEngine.Vector2(1024, 640);
        pageMarkers.transform.localPosition = new Vector3(-100, -10330, -1);
      } break;
    }
  }
  #region btn_input
  void OnBtn_Continue_Input(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
      case POINTER_INFO.INPUT_EVENT.RELEASE:
      case POINTER_INFO.INPUT_EVENT.TAP: {
          if (!ptr.targetObj.IsReleaseEnabled) {
            return;
          }
          // A new run closes the shop and loads a fresh game mode. Continuing closes the shop,
          // unpauses the current game mode and refreshes its HUD.
          switch(ContinueType) {
          case eContinueType.startNewGameMode: {
                GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.shop,
                                                    GoogleAnalytics.eGAEventCategories.shop,
                                                    GoogleAnalytics.eGAEventActions.shop_play);
                Gamelogic.Instance.StartCoroutine(StartNewGameMode());
              };break;
          case eContinueType.continueGameMode: {
                GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.shop,
                                                    GoogleAnalytics.eGAEventCategories.shop,
                                                    GoogleAnalytics.eGAEventActions.shop_continue);
                Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
                Gamelogic.GameMode.PauseGameMode(false);
                Gamelogic.GameMode.RefreshHUD();
              }; break;
          }
          break;
        }
    }
  }
  IEnumerator StartNewGameMode() {
    // Each step is awaited in turn: the shop closes at once, the loading popup shows, the game
    // mode starts, then the active popup closes. OnGameModeShow runs last, and only if a game mode
    // exists.
    GUIPopUpLayer.Instance.CloseActivePopUpInstant();
    yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowIngameLoading());
    yield return Gamelogic.Instance.StartCoroutine(Gamelogic.Instance.StartGameMode());
    yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
    if(Gamelogic.GameMode != null) {
      Gamelogic.GameMode.OnGameModeShow();
    }
    
  }

  void OnBtn_MainMenu_Input(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
      case POINTER_INFO.INPUT_EVENT.RELEASE:
      case POINTER_INFO.INPUT_EVENT.TAP: {
          if (!ptr.targetObj.IsReleaseEnabled) {
            return;
          }
          GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.shop,
                                              GoogleAnalytics.eGAEventCategories.shop,
                                              GoogleAnalytics.eGAEventActions.shop_mainmenuButton);
          Gamelogic.Instance.StartCoroutine(BackToMainMenu());
          break;
        }
    }
  }
  IEnumerator BackToMainMenu() {
    // Restores normal time first, since the tutorial popup freezes it. It then destroys the
    // running game mode before closing the shop and showing the main menu.
    Time.timeScale = 1;
    Gamelogic.Instance.DestroyGameMode();
    yield return Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
    Gamelogic.Instance.StartCoroutine(GUIBarLayer.Instance.ShowMainMenu());

  }
  
  void OnBtn_Iap_Input(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
      case POINTER_INFO.INPUT_EVENT.RELEASE:
      case POINTER_INFO.INPUT_EVENT.TAP: {
          if (!ptr.targetObj.IsReleaseEnabled) {
            return;
          }

          string link = "http://games.example/studio/froggy-splash";
          GoogleAnalytics.Instance.TrackEvent(GoogleAnalytics.eGAPageview.shop,
                                              GoogleAnalytics.eGAEventCategories.shop,
                                              GoogleAnalytics.eGAEventActions.shop_iapScreen);
          Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.ShowIAP_Screen());
          
          break;
        }
    }
  }

  
  void OnBtn_Left_Input(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
      case POINTER_INFO.INPUT_EVENT.RELEASE:
      case POINTER_INFO.INPUT_EVENT.TAP: {
          if (!ptr.targetObj.IsReleaseEnabled) {
            return;
          }
          // The arrow buttons step one card at a time through scrollIndex rather than by page;
          // InitButtons hides both arrows.
          if(scrollIndex > 1) {
            scrollIndex --;
            scr_list.ScrollToItem(scrollIndex, 0.5f);
          }
          break;
        }
    }
  }

  void OnBtn_Right_Input(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
      case POINTER_INFO.INPUT_EVENT.RELEASE:
      case POINTER_INFO.INPUT_EVENT.TAP: {
          if (!ptr.targetObj.IsReleaseEnabled) {
            return;
          }
          
          if(scrollIndex < (AllUpgrade.Count - 1)) {
            scrollIndex ++;
            scr_list.ScrollToItem(scrollIndex, 0.5f);
          }
        break;
      }
    }
  }
  void OnBtn_Bgr_Input(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
    case POINTER_INFO.INPUT_EVENT.DRAG: {
        // Only the first drag event of a gesture records the start point.
        if(origPos == Vector3.zero)
          origPos = ptr.devicePos;
      } break;
    case POINTER_INFO.INPUT_EVENT.RELEASE:
    case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
    case POINTER_INFO.INPUT_EVENT.RELEASE_OFF: {
        if(origPos != Vector3.zero) {
          var releasePos = ptr.devicePos;
          // The horizontal distance decides the direction. A negative dx (finger moved left) goes
          // to the next page; anything else goes to the previous one, each limited to
          // 0..maxPageCount. For example, a left swipe on page 1 scrolls to card 6, the first card
          // of page 2.
          float dx = releasePos.x - origPos.x;
          origPos = Vector3.zero;

          if(dx < 0) {
            if(scrollListPage < maxPageCount) {
              scrollListPage ++;
              scr_list.ScrollToItem(scrollListPage * MAX_UPGRADECARD_COUNT, 1.5f);
              pageMarkers.SetPage(scrollListPage);
              // Restarts the timer so that Update repeats the scroll to this page after one
              // second.
              needTuUpdateCameraScrollList = 0;
            }
          }else if(scrollListPage > 0) {
            scrollListPage --;
            scr_list.ScrollToItem(scrollListPage * MAX_UPGRADECARD_COUNT, 1.5f);
            pageMarkers.SetPage(scrollListPage);
            needTuUpdateCameraScrollList = 0;
          }
        }
      } break;
    }
  }
  #endregion
}

/*
 * Shows a tutorial popup. It picks one of four pictures by tutorial type, slides the panel in from
 * the right and freezes game time once the panel lands. Either button restores time and closes the
 * popup. Init must run first as a coroutine, because it sets the tutorial that InitBgPicture reads
 * and starts the slide that LateUpdate drives.
 */
using System.Collections;
using UnityEngine;

public class TutorialGUI : GUIPopUp {

  public SpriteText lbl_desc;
  public UIButton btn_ok;
  public UIButton btn_bgr2;
  public Transform AnimComponent;
  Tutorial tutorial;
  public PackedSprite ps_tutorial_1, ps_tutorial_2, ps_tutorial_3,ps_tutorial_4;

  float animSpeed = 2000f;
  bool showing = false;

  public IEnumerator Init(Tutorial tut) {
    tutorial = tut;
    BlackGUIBehind();
    InitBgPicture();
    InitButtons();
    InitLabels();

    // Starts one full screen width to the right. After the half-second wait, LateUpdate moves it
    // left at animSpeed units per second.
    AnimComponent.localPosition = new Vector3(GfxSettings.Instance().GetScreenWidth(), 0, -1);
    yield return new WaitForSeconds(0.5f);
    showing = true;
  }

  void LateUpdate() {
    if(showing) {
      // Stops once past width/2 - 540 and snaps onto that point; with width 1136 the stop point is
      // 28. Time is paused only here, so the slide itself runs at normal speed.
      if(AnimComponent.localPosition.x < GfxSettings.Instance().GetScreenWidth()/2f - 540f) {
        showing = false;
        AnimComponent.localPosition = new Vector3(GfxSettings.Instance().GetScreenWidth()/2f - 540f, 0, -1);
        Time.timeScale = 0;
      }else {
        AnimComponent.localPosition -= new Vector3(Time.deltaTime * animSpeed, 0, 0);
      }
    }
  }
  
  void InitButtons() {
    btn_ok.SetInputDelegate(OnBtn_Ok_Input);
    btn_bgr2.SetInputDelegate(OnBtn_Ok_Input);
  }
  
  void InitLabels() {
    lbl_desc.Text = string.Empty;
  }

  void InitBgPicture() {
    ps_tutorial_1.gameObject.SetActive(false);
    ps_tutorial_2.gameObject.SetActive(false);
    ps_tutorial_3.gameObject.SetActive(false);
    ps_tutorial_4.gameObject.SetActive(false);
    
    PackedSprite picture = null;
    switch(tutorial.Type) {
      case TutorialSystem.eType.basic: picture = ps_tutorial_1; break;
      case TutorialSystem.eType.jetpack: picture = ps_tutorial_2; break;
      case TutorialSystem.eType.surf: picture = ps_tutorial_3; break;
      case TutorialSystem.eType.lava: picture = ps_tutorial_4; break;
    }
    if(picture != null) {
      picture.gameObject.SetActive(true);
    }
  }

  void OnBtn_Ok_Input(ref POINTER_INFO ptr) {
    switch (ptr.evt) {
      case POINTER_INFO.INPUT_EVENT.RELEASE:
      case POINTER_INFO.INPUT_EVENT.TAP: {
          if (!ptr.targetObj.IsReleaseEnabled) {
            return;
          }
          Gamelogic.Instance.StartCoroutine(GUIPopUpLayer.Instance.CloseActivePopUp());
          Time.timeScale = 1;
          break;
        }
    }
  }

}

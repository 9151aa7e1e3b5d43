/*
 * Single-button message popup. Init calls BlockGUIBehind and BlackGUIBehind, shows the given text
 * and wires OK, which closes the popup instantly.
 */
using UnityEngine;

public class PopupOK : GUIPopUp
{
		public UIButton btn_ok;
		public SpriteText lbl_text;

		public void Init(string desc){
				BlockGUIBehind();
				BlackGUIBehind();

				lbl_text.Text = desc;

				btn_ok.SetInputDelegate(OnBtn_Ok_Input);
		}

		private void OnBtn_Ok_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						if(((UIButton)ptr.targetObj).IsReleaseEnabled == false)
								return;

						GUIPopUpLayer.Instance.CloseActivePopUpInstant();
						break;
				}


		}
}

/*
 * Builds a row of radio-button page markers under this object for a scroll list. Tapping a marker
 * scrolls the list to that index and records it on the owning popup. Init can be called again,
 * because it first destroys the existing markers.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageMarkers : MonoBehaviour
{
		public UIRadioBtn pageMarkerPrefab;

		UIScrollList scr_list;
		GUIPopUp parent;

		List<UIRadioBtn> rdb_pagemarkers = new List<UIRadioBtn>();

		public void Init(int maxPageCount, UIScrollList scr_list_, GUIPopUp parent_){
				parent = parent_;
				scr_list = scr_list_;

				UIRadioBtn[] rdbs = GetComponentsInChildren<UIRadioBtn>();

				if(rdbs != null){
						for(int i = 0; i < rdbs.Length; i++)
								Destroy(rdbs[i].gameObject);
				}

				rdb_pagemarkers = new List<UIRadioBtn>();

				// The loop creates maxPageCount + 1 markers, 30 units apart and centered on this
				// object. For maxPageCount 3, xOffset is -45 and the markers sit at -45, -15, 15
				// and 45. Each marker's Data holds its index.
				float xOffset = -30*((float)maxPageCount)/2;

				if(maxPageCount > 0){
						for(int i = 0; i<=maxPageCount; i++){
								UIRadioBtn rdb_go = Instantiate(pageMarkerPrefab) as UIRadioBtn;
								rdb_go.transform.parent = transform;
								rdb_go.transform.localPosition = new Vector3(xOffset+i*30,0, -1);
								rdb_go.Data = i;
								rdb_go.SetInputDelegate(OnBtn_Rdb_Input);
								rdb_pagemarkers.Add(rdb_go);
						}
				}

				SetPage(0);
		}

		/// <summary>
		/// Only the marker whose Data equals page is switched on. A page with no matching marker
		/// changes nothing.
		/// </summary>
		public void SetPage(int page){

				if(rdb_pagemarkers != null){
						foreach (UIRadioBtn rdb in rdb_pagemarkers) {
								if(((int)rdb.Data) == page)
										rdb.Value = true;
						}
				}
		}

		private void OnBtn_Rdb_Input(ref POINTER_INFO ptr){
				switch(ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.RELEASE:
				case POINTER_INFO.INPUT_EVENT.TAP:
						scr_list.ScrollToItem((int)ptr.targetObj.Data, 1f);
						if(parent != null)
								parent.scrollListPage = (int)ptr.targetObj.Data;
						break;
				}
		}
}

/// <summary>
/// Fixed numeric indices, zero to nineteen, for the icon layers, covering the cursor, rewards,
/// object tooltips and progress, menus, markers and friend actions.
/// </summary>
public enum GUILayerIcons
{
	icon_Cursor=0,
	icon_RewardIcon=1,
	icon_ObjectToolTip=2,
   	icon_ObjectWorkDoneTooltip=3,
   	icon_ObjectWork=4,
   	icon_ObjectProgress=5,
   	icon_ObjectError=6,
   	icon_WaitingClock=7,
	icon_PowerLow=8,    
	icon_RepairIcon=9,
    icon_ItemMenu=10,
    icon_EditMenu=11,
    icon_ItemMenuBuyTile=12,
	icon_RewardIconLabel=13,
	icon_HelpRequest=14,
	icon_ObjectToolTipBase=15,
	icon_MarkerEmployee=16,
	icon_MarkerMove=17,
	icon_FriendAction=18,
	icon_WorkProgress=19
}

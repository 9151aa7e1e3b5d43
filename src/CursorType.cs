/// <summary>
/// Lists the cursor kinds, from normal through the three magic tool cursors.
/// </summary>
public enum CursorType{
   normal,
	work,
	cleaning,
	unbox,
	workaccept,
	avatar,	
	yardwork,
	employee,
	repair,
	move,
	door,
	rotate,
	sell,
	inventory,
	magichammer,
	magicwrench,
	magicscrew
}

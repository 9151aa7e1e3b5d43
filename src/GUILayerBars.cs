/// <summary>
/// Indexes the two bar layers: main menu at zero, in-game interface at one.
/// </summary>
public enum GUILayerBars
{
   bar_mainMenu=0,
   bar_ingamegui=1
}

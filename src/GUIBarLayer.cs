using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manager of the bar panels, the twin of GUIPopUpLayer: barLayerElements holds one prefab per
/// GUILayerBars value, and at most one live instance of each is kept.
/// </summary>
public class GUIBarLayer : MonoBehaviour {
	public static GUIBarLayer Instance;

	public List<GUIBar> barLayerElements = new List<GUIBar>();
	private Dictionary<GUILayerBars, GUIBar> activeBars = new Dictionary<GUILayerBars, GUIBar>();

	private MainMenuGUI mainMenuPanel;

	/// <summary>
	/// Instance is set in Awake because Gamelogic.Start shows the main menu through it.
	/// </summary>
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The live bar of that kind, or null; a destroyed bar compares equal to null.
	/// </summary>
	private GUIBar GetActivePanel(GUILayerBars bar)
	{
		GUIBar panel;
		if (activeBars.TryGetValue(bar, out panel) && panel != null){
			return panel;
		}
		return null;
	}

	/// <summary>
	/// Instantiates the prefab at index bar and parents it under this layer. Returns null when the
	/// list has no entry for it.
	/// </summary>
	private GUIBar addActivePanel(GUILayerBars bar)
	{
		if (barLayerElements.Count > (int)bar && barLayerElements[(int)bar] != null){
			GUIBar newBar = Instantiate(barLayerElements[(int)bar]) as GUIBar;
			newBar.transform.parent = transform;
			newBar.gameObject.active = true;
			activeBars[bar] = newBar;
			return newBar;
		}
		return null;
	}

	/// <summary>
	/// Shows the main menu and initialises it. A menu that is still alive is refreshed instead of
	/// being shown a second time.
	/// </summary>
	public IEnumerator ShowMainMenu()
	{
		if (mainMenuPanel == null){
			GUIBar bar = addActivePanel(GUILayerBars.bar_mainMenu);
			if (bar != null){
				mainMenuPanel = bar.GetComponent<MainMenuGUI>();
				mainMenuPanel.Init();
				GoogleAnalytics.Instance.TrackPageview(GoogleAnalytics.eGAPageview.mainMenu);
			}
		}
		else{
			mainMenuPanel.Refresh();
		}
		yield return true;
	}

	/// <summary>
	/// Destroys that bar if it is alive.
	/// </summary>
	public void CloseActivePanel(GUILayerBars bar)
	{
		GUIBar panel = GetActivePanel(bar);
		if (panel != null){
			Destroy(panel.gameObject);
		}
		activeBars.Remove(bar);
		if (bar == GUILayerBars.bar_mainMenu){
			mainMenuPanel = null;
		}
	}

	/// <summary>
	/// Called after a progress reset so the live menu shows the new save data.
	/// </summary>
	public void RefreshMainMenu()
	{
		if (mainMenuPanel != null){
			mainMenuPanel.Refresh();
		}
	}

	/// <summary>
	/// Called from the PlayHaven badge callback; only a live menu shows the count.
	/// </summary>
	public void SetMoreGamesNotification()
	{
		if (mainMenuPanel != null){
			mainMenuPanel.SetMoreGamesNotification();
		}
	}
}

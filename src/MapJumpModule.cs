/*
 * Moves the hero to another map and swaps the UI panels to match. The target map ID decides which
 * of the world, home, home-build or scene panels opens, and the other three are closed. The build
 * placement panel is always closed, and the weather sound is refreshed last.
 */
using UnityEngine;

public class MapJumpModule : MonoBehaviour
{
    public static void MapJump(int MapID)
    {
        HeroInfo _Hero = PlayerData.Me.GetHero();
        // Stay time resets only when the map actually changes, so re-entering the current map
        // keeps it.
        if (_Hero.MoveState.MapID != MapID)
        {
            PlayerData.Me.SetStayTime(0);
        }
        Hero.IntoMap(MapID);

        LoadPanel.ClosePanel(LoadPanelName.HomeBuildPlacePanel);
        if (MapID == (int)CSV.maps.WorldMap)
        {
            LoadPanel.AddPanel(LoadPanelName.WorldMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.SceneMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.HomePanel);
            LoadPanel.ClosePanel(LoadPanelName.HomeFunctionPanel);
        }
        else if (MapID == (int)CSV.maps.HomeMap)
        {
            LoadPanel.AddPanel(LoadPanelName.HomePanel);
            LoadPanel.ClosePanel(LoadPanelName.WorldMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.SceneMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.HomeFunctionPanel);
        }
        else if (MapID == (int)CSV.maps.HomeBuildMap)
        {
            LoadPanel.AddPanel(LoadPanelName.HomeFunctionPanel);
            LoadPanel.ClosePanel(LoadPanelName.WorldMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.SceneMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.HomePanel);
        }
        else
        {
            // Any other map ID is treated as a scene map, and SceneMapPanel is closed before it is
            // added again.
            LoadPanel.ClosePanel(LoadPanelName.SceneMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.HomePanel);
            LoadPanel.ClosePanel(LoadPanelName.WorldMapPanel);
            LoadPanel.ClosePanel(LoadPanelName.HomeFunctionPanel);
            LoadPanel.AddPanel(LoadPanelName.SceneMapPanel);
        }

        AudioPanel.Me.InitWeatherSound();
    }
}

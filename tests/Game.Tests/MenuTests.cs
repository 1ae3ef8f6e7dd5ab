using UnityEngine;
using Xunit;

public class MenuTests : Scene {

	[Fact]
	public void FirstRunWipesSavesOnRequestPutsWeaponOneOnBothLegsAndSurvivesLoads () {
		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_01", 1);
		Host.Build(() => Make("global").AddComponent<GlobalController>().deletePrefs = true);
		Host.Frame();
		Application.LoadLevel("levelSelect");
		Host.Frame();

		Assert.True(GlobalController.Instance());
		Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_COMPLETE_level_01_01"));
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_LEFTLEG"));
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_RIGHTLEG"));
	}
}

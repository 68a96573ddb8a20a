using UnityEngine;

public class ReviveCancelManagerCS : MonoBehaviour {

	public Game_Manager_CS GMCS;

	public void OnReviveButtonClicked()
	{
		// A revive is spent only when one is held, and puts the race back in play.
		if (PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", 0) > 0)
		{
			PlayerPrefs.SetInt("REVIVE_PICKUP_NUMBERS", PlayerPrefs.GetInt("REVIVE_PICKUP_NUMBERS", 0) - 1);
			GMCS.ShowPlayScreenObjects();
		}
	}
}

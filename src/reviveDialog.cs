using UnityEngine;

public class reviveDialog : MonoBehaviour {

	public GameObject msgNoVideo;

	public ReviveCancelManagerCS reviveAndCancleManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void watchVideoToRevive()
	{
		// When no manager is assigned, the first one found under the parent is used.
		if (!reviveAndCancleManager) {
			reviveAndCancleManager = transform.parent.GetComponentInChildren<ReviveCancelManagerCS>();	
		}

		AdsManager.ShowRewardAd (string.Empty, () => {
			// the video was completed 
			// here you can give rewards to the player for completing the video
			Debug.Log("Video completed. User rewarded  credits.");
			
			// On success the revive count stored under "REVIVE_PICKUP_NUMBERS" goes up by one
			// before the revive itself.
			PlayerPrefs.SetInt ("REVIVE_PICKUP_NUMBERS", PlayerPrefs.GetInt ("REVIVE_PICKUP_NUMBERS", 0) + 1);
			
			reviveAndCancleManager.OnReviveButtonClicked();
		}, () => {
			
			// the video has not been shown.
			Debug.LogError("Video failed to show.");
			
			// an alert message can be shown here
			msgNoVideo.SetActive(true);
			
			cancelDialog();
		}
		);
	}

	public void cancelDialog()
	{
        gameObject.SetActive (false);
	}
}

/*
 * Shows a loading screen that starts loading levelName asynchronously after Delay seconds and
 * fills LoadingImage with the load's progress. The Bars object appears one second before the load
 * starts, and ads are initialised at Start.
 */
using UnityEngine;

public class loading2 : MonoBehaviour {

	public string levelName="TypeMissionNameHere";
	public GameObject Bars;
	public float XScaleValue=1;
	public float YScaleValue=1;
	public float ZScaleValue=1;
	public float Delay=3;
	AsyncOperation loading_obj;
	public bool Testing;

	public UnityEngine.UI.Text LoadinText;
	public UnityEngine.UI.Image LoadingImage;

	void Start () {
		Invoke ("start_game", Delay);
		// With the default Delay of 3, the Bars appear at 2 seconds and loading begins at 3
		// seconds.
		Invoke ("act", Delay-1);

		AdsManager.GetInstance().InitiateAds();
	}

	public void act()
	{
		Bars.SetActive (true);	
	}

	public void start_game () {
		loading_obj=Application.LoadLevelAsync(levelName);
	}

	void Update()
	{
		if (loading_obj != null) {
			if (!loading_obj.isDone) {
                print(loading_obj.progress * 100);
				LoadingImage.fillAmount = loading_obj.progress;
			}
			else {
				loading_obj = null;
			}
		}
	}
		     
}

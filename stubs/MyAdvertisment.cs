// Stand-in for the ad banner: no ad service is reached; Show and Hide only set whether the banner shows.
using UnityEngine;

public class MyAdvertisment : MonoBehaviour
{
	public bool shown;

	public void Show()
	{
		shown = true;
	}

	public void Hide()
	{
		shown = false;
	}
}

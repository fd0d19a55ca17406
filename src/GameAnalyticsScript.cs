/*
 * Holds an analytics service on an object kept across scene loads, reached through FlurryAgent.
 */
using Analytics;
using UnityEngine;

public class GameAnalyticsScript : MonoBehaviour
{
	public static GameAnalyticsScript FlurryAgent;

	public AnalyticsService service = new AnalyticsService();

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
		FlurryAgent = this;
	}
}

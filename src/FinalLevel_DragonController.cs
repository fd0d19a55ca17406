/*
 * Keeps the Animator on every direct child switched off from Start until the event named by
 * AnimatorEnableEventName fires, then switches them all on. The listener is added in OnEnable and
 * removed in OnDisable, so an event raised while this object is disabled is not heard.
 */
using UnityEngine;

public class FinalLevel_DragonController : MonoBehaviour
{
	//Events
	UnityEngine.Events.UnityAction TempListener;


	//Public
	public string AnimatorEnableEventName;


	private void Awake()
	{
		// Created once in Awake, which runs before OnEnable, so OnEnable and OnDisable both pass
		// the same delegate instance.
		TempListener = new UnityEngine.Events.UnityAction(NextActionStory);
	}

	void OnEnable()
	{
		EventManager.StartListening(AnimatorEnableEventName, TempListener);
	}

	void OnDisable()
	{
		EventManager.StopListening(AnimatorEnableEventName, TempListener);
	}

	public void NextActionStory()
	{
		EnableDragonAnimator();
	}

	// Use this for initialization
	void Start()
	{
		DisableDragonAnimator();
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void DisableDragonAnimator()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<Animator>().enabled = false;
		}
	}

	public void EnableDragonAnimator()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).GetComponent<Animator>().enabled = true;
		}
	}
}

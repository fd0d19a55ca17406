/*
 * Shows GooglePlayButtonUI at Start only while the local social user is not authenticated.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GPGSLogin : MonoBehaviour
{
    public GameObject GooglePlayButtonUI;
	// Use this for initialization
	void Start ()
    {
        if (Social.localUser.authenticated == true)
        {
            GooglePlayButtonUI.SetActive(false);
        }
        else
        {
            GooglePlayButtonUI.SetActive(true);
        }
	}
}

/*
 * Start spawns a default title and description, and each DisplayTopic call destroys the pair held
 * so far and keeps the caller's objects, which the next call destroys in turn.
 */
using UnityEngine;

public class HelpTerminal : MonoBehaviour
{
	public GameObject defaultTitle;
	public GameObject defaultDescription;
			
	private GameObject helpTitle;
	private GameObject helpDescription;
	
	void Start()
	{
		helpTitle = Instantiate(defaultTitle) as GameObject;
		helpDescription = Instantiate(defaultDescription) as GameObject;
	}
	
	public void DisplayTopic(GameObject title, GameObject desc)
	{
		if (helpTitle != null)
		{
			Destroy(helpTitle);
		}
		if (helpDescription != null)
		{
			Destroy(helpDescription);
		}
		
		helpTitle = title;
		helpDescription = desc;
	}

}

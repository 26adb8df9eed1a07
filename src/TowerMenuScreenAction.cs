/*
 * Keeps a single tower upgrade menu open at a time. The newest menu plays an open sound, and Close
 * plays a close sound before removing it.
 */
using UnityEngine;

public class TowerMenuScreenAction : TortavioBehaviour 
{
	
	public AudioClip openMenu;
	public AudioClip closeMenu;
	private AudioSource audioSource;

	/// <summary>
	/// Runs base setup first, then destroys every other object tagged TowerUpdateMenu. Before that,
	/// it sends DeSelected to each one's parent and clears its selection, so only this menu stays.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		
		GameObject[] towerMenu = GameObject.FindGameObjectsWithTag("TowerUpdateMenu");
		foreach(GameObject thisTowerMenu in towerMenu){
			// Kill other clones
			if(thisTowerMenu!= gameObject){
				thisTowerMenu.transform.parent.SendMessage("DeSelected");
				thisTowerMenu.transform.parent.GetComponent<SelectObject>().selected = false;
				Destroy(thisTowerMenu);
			}
		}
	}
	
	void Start () 
	{
		audioSource = GetComponent<AudioSource>();
		audioSource.clip = openMenu;
		audioSource.Play();
	}
	
	/// <summary>
	/// Destruction is delayed by the clip's length, so the close sound plays in full.
	/// </summary>
	public void Close(){
		audioSource.clip = closeMenu;
		audioSource.Play();
		Destroy(gameObject, closeMenu.length);
	}
}

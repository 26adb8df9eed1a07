/*
 * Colors a weapon flare by stage and keeps it on its target. SetUp reads the saved StageEvolution
 * value, 1 to 4, and picks a start and end color pair, slots 0 to 3 for player fire and 4 to 7 for
 * enemy fire, then hands both to ColorPulse. LateUpdate snaps the flare to the target after the
 * frame's Update calls.
 */
using UnityEngine;

[System.Serializable]
public class WeaponFlareColors
{
	public Color colorStart;
	public Color colorEnd;
}

public class WeaponFlare : TortavioQueueBehaviour 
{
	public WeaponFlareColors[] weaponFlareColors = new WeaponFlareColors[8];
	public bool isEnemyFire;
	[HideInInspector]
	public GameObject target;
	ColorPulse colorPulse;
	
	Color color1;
	Color color2;
	
	/// <summary>
	/// Awake runs before Start, so colorPulse is ready when Start calls SetUp.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		this.colorPulse = base.GetComponent<ColorPulse>();
	}

	void Start()
	{
		this.SetUp();
	}
	
	public void SetUp()
	{
		if(!this.isEnemyFire)
		{
			// Any other stage value leaves color1 and color2 as they were before this call.
			switch(PlayerPrefs.GetInt("StageEvolution"))
			{
				case 1:
					this.color1 = this.weaponFlareColors[0].colorStart;
					this.color2 = this.weaponFlareColors[0].colorEnd;
					break;
				case 2:
					this.color1 = this.weaponFlareColors[1].colorStart;
					this.color2 = this.weaponFlareColors[1].colorEnd;
					break;
				case 3:
					this.color1 = this.weaponFlareColors[2].colorStart;
					this.color2 = this.weaponFlareColors[2].colorEnd;
					break;	
				case 4:
					this.color1 = this.weaponFlareColors[3].colorStart;
					this.color2 = this.weaponFlareColors[3].colorEnd;
					break;					
			}
		}
		else
		{
			switch(PlayerPrefs.GetInt("StageEvolution"))
			{
				case 1:
					this.color1 = this.weaponFlareColors[4].colorStart;
					this.color2 = this.weaponFlareColors[4].colorEnd;
					break;
				case 2:
					this.color1 = this.weaponFlareColors[5].colorStart;
					this.color2 = this.weaponFlareColors[5].colorEnd;
					break;
				case 3:
					this.color1 = this.weaponFlareColors[6].colorStart;
					this.color2 = this.weaponFlareColors[6].colorEnd;
					break;	
				case 4:
					this.color1 = this.weaponFlareColors[7].colorStart;
					this.color2 = this.weaponFlareColors[7].colorEnd;
					break;					
			}	
		}		
		this.colorPulse.color1 = this.color1;
		this.colorPulse.color2 = this.color2;
	}
	
	void LateUpdate()
	{
		if(this.isActive && this.target != null)
		{
			transform.position = this.target.transform.position;
		}
	}
	
	/// <summary>
	/// Clearing the target stops LateUpdate from following it after OnDestroyToQueue is called.
	/// </summary>
	void OnDestroyToQueue()
	{
		this.target = null;
	}
}

/*
 * Moves an object across the x-y plane at a fixed z of zLayer. With stopAtTarget or followTarget
 * it heads for the target itself; otherwise it loops through the target's MovePathTarget nodes in
 * the order held by movePatternCircle. Update moves a step each frame, while CheckMoveNode runs
 * every half second to pick the next node, stop within stopRange and aim the optional sprite
 * rotator. SetTarget must be used to change targets, as it fetches the path or engine component
 * that the two loops rely on.
 */
using UnityEngine;
using System.Collections;

public class EngineSystem : BaseSystem 
{
	[HideInInspector]
	public GameObject target;
	public int zLayer = -5;
	public float speed = 10.0f;
	public bool stopAtTarget = false;
	public float stopRange;	
	bool isStopped = false;
	
	int currentMoveNode;
	Vector3 movePathPoint;
	[HideInInspector]
	public Vector3 targetPosition;
	public bool followTarget = false;
	MovePathTarget movePathTarget;
	SetPackedSpriteFrameRotation setPackedSpriteFrameRotation;
	EngineSystem targetEngine;
	
	/// <summary>
	/// Visit order of the path nodes, 0, 3, 4, 2, 5, 1, so movePathNodes must hold at least six
	/// entries.
	/// </summary>
	int[] movePatternCircle = new int[6];
	
    protected override void Awake()
    {
        base.Awake();
		this.movePatternCircle[0] = 0;
		this.movePatternCircle[1] = 3;
		this.movePatternCircle[2] = 4;
		this.movePatternCircle[3] = 2;
		this.movePatternCircle[4] = 5;
		this.movePatternCircle[5] = 1;
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.zLayer);
    }
	
	void Start()
	{
		if(base.GetComponent<SetPackedSpriteFrameRotation>())
		{
			this.setPackedSpriteFrameRotation = base.GetComponent<SetPackedSpriteFrameRotation>();
		}
		this.StartCoroutine(CheckMoveNode());
	}
	
	void Update()
	{
		if(this.isActive && this.target && !this.isStopped && !this.isBeingEMPed)
		{
			if(this.stopAtTarget || this.followTarget)
			{
				this.targetPosition = this.target.transform.position;
			}
			else
			{
				this.targetPosition = this.movePathPoint;
			}
			this.targetPosition.z = this.zLayer;
			if(this.followTarget)
			{
				float dist = Vector3.Distance(this.target.transform.position, this.transform.position);
				// Follow mode: within 40 units it matches the target engine's speed, within 30 it
				// uses half that speed, and beyond 40 it uses its own speed to catch up.
				if(dist < 40.0f)
				{
					if(dist > 30.0f)
					{
						this.transform.position = Vector3.MoveTowards(this.transform.position, this.targetPosition, Time.deltaTime * this.targetEngine.ModifiedSpeed());
					}
					else
					{
						this.transform.position = Vector3.MoveTowards(this.transform.position, this.targetPosition, Time.deltaTime * this.targetEngine.ModifiedSpeed() * 0.5f);	
					}
				}
				else
				{
					this.transform.position = Vector3.MoveTowards(this.transform.position, this.targetPosition, Time.deltaTime * this.ModifiedSpeed());
				}
			}
			else
			{
				this.transform.position = Vector3.MoveTowards(this.transform.position, this.targetPosition, Time.deltaTime * this.ModifiedSpeed());
			}
		}
	}
	
	public void SetTarget(GameObject t)
	{
		this.target = t;
		if(this.target)
		{
			// Path mode clears any stop; follow mode needs the target's EngineSystem for speed
			// matching.
			if(!this.followTarget)
			{
				this.movePathTarget = this.target.GetComponent<MovePathTarget>();
				this.isStopped = false;
			}
			else
			{
				this.targetEngine = this.target.GetComponent<EngineSystem>();
			}
		}
	}
	
	IEnumerator CheckMoveNode()
	{
		yield return new WaitForSeconds(0.5f);
		if(this.stopAtTarget && !this.target)
		{
			this.isStopped = false;
		}
		
		if(this.isActive && this.target)
		{
			// Once set, isStopped stays true until the target is lost or SetTarget is called in
			// path mode.
			if(this.stopAtTarget && Vector3.Distance(this.transform.position, this.target.transform.position) < this.stopRange)
			{
				this.isStopped = true;
			}
			
			if(!this.isStopped)
			{
				if(!this.followTarget)
				{
					// A node counts as reached within 10 units; the index then wraps from 5 back
					// to 0.
					if(Vector3.Distance(this.transform.position, this.movePathPoint) < 10)
					{
						this.currentMoveNode++;
						if(this.currentMoveNode > this.movePatternCircle.Length - 1)
						{
							this.currentMoveNode = 0;
						}
					}
					GameObject node = this.movePathTarget.movePathNodes[this.movePatternCircle[this.currentMoveNode]];
					this.movePathPoint = new Vector3(node.transform.position.x, node.transform.position.y, this.zLayer);
				}
				
				if(this.stopAtTarget || this.followTarget)
				{
					if(this.setPackedSpriteFrameRotation)
					{
						this.setPackedSpriteFrameRotation.targetPosition = this.target.transform.position;
					}
				}
				else
				{
					if(this.setPackedSpriteFrameRotation)
					{
						this.setPackedSpriteFrameRotation.targetPosition = this.movePathPoint;
					}
				}
			}
		}
		
		this.StartCoroutine(CheckMoveNode());
	}
	
	public float ModifiedSpeed()
	{
		return this.speed;
	}
}

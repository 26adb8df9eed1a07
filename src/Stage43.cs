/*
 * A stage with no behaviour beyond the base stage setup and dialogs.
 */
using UnityEngine;

public class Stage43 : BaseStage {

	public override void Start ()
	{
		base.Start ();
	}
}

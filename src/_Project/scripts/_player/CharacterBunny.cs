/*
 * A Character subclass whose overrides all just call the Character versions, so it behaves exactly
 * like Character.
 */
using UnityEngine;

public class CharacterBunny : Character
{
	public override void Awake()
	{
		base.Awake();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void Update()
	{
		base.Update();
	}

	protected override void setDirectionLeft()
	{
		base.setDirectionLeft();
	}

	protected override void setDirectionRight()
	{
		base.setDirectionRight();
	}
}

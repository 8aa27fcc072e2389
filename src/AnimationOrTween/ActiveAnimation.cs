using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	///	Whether the animation is set to play forward or reverse
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so they can multiply a play direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do when the active animation stops
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Matches Direction: disable after the forward or reverse run ends, by the same sign.
		/// </summary>
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}

	/// <summary>
	/// What to do when the state flips between forward and reverse
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// The type of activation for the active animations
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Which input event starts the animation; the True and False variants fire on only one
		/// edge of the event.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}

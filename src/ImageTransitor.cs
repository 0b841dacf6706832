/*
 * Describes how an Image changes between an active and an inactive look through combinable flags
 * for color tint, sprite swap, scale and animation. ImageDependenceTransitor is serialized
 * configuration: before a state change it copies the data for its enabled flags into an
 * ActivableImage's transitor, it can ease an observed image toward a state frame by frame, and it
 * converts to an ImageTransitor. ImageTransitor sets or checks a state directly on an Image and
 * remembers the image's original sprite as its default. Two transitors combine with +, and the
 * right side's flagged data takes precedence.
 */
using Cymefen.CustomizableUI;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public sealed class ImageDependenceTransitor
{
	[SerializeField]
	private ImageTransition transition;
	[SerializeField]
	private ImageTransitor.SpriteSwapData spriteSwapData;
	[SerializeField]
	private ImageTransitor.ColorTintData colorTintData;
	[SerializeField]
	private ImageTransitor.AnimationData animationData;
	[SerializeField]
	private ImageTransitor.ScaleData scaleData;

	public ImageTransition Transition
	{
		get
		{
			return transition;
		}
		set
		{
			if (transition != value)
			{
				transition = value;
			}
		}
	}

	/// <summary>
	/// The data is pushed into the image's transitor first, so SetState works with it.
	/// </summary>
	public void SetActivate(ActivableImage activableImage, bool activateState)
	{
		SetTransition(activableImage);
		activableImage.SetState(activateState);
	}

	/// <summary>
	/// Checking also pushes the data, so it changes the target transitor too.
	/// </summary>
	public bool CheckActivate(ActivableImage activableImage, bool activateState)
	{
		SetTransition(activableImage);
		return activableImage.CheckState(activateState);
	}

	public void SetColorTintTransition(ImageTransitor.ColorTintData colorTintData)
	{
		this.colorTintData = colorTintData;
	}

	public ImageTransitor.ColorTintData GetColorTintTransition()
	{
		return colorTintData;
	}
	public void SetAnimationTransition(ImageTransitor.AnimationData animationData)
	{
		this.animationData = animationData;
	}

	public ImageTransitor.AnimationData GetAnimationTransition()
	{
		return animationData;
	}

	public void SetSpriteSwapTransition(ImageTransitor.SpriteSwapData spriteSwapData)
	{
		this.spriteSwapData = spriteSwapData;
	}

	public ImageTransitor.SpriteSwapData GetSpriteSwapTransition()
	{
		return spriteSwapData;
	}

	public void SetScaleTransition(ImageTransitor.ScaleData scaleData)
	{
		this.scaleData = scaleData;
	}

	public ImageTransitor.ScaleData GetScaleTransition()
	{
		return scaleData;
	}

	/// <summary>
	/// Moves the observed image part of the way toward the active or inactive look on each call, so
	/// it needs to run every frame with that frame's deltaTime; only flags set on this
	/// configuration are applied.
	/// </summary>
	public void UpdateViewState(ref ObserveImage tempObserver, bool active, float deltaTime)
	{
		if (ImageTransitionExtension.HasFlag(Transition, ImageTransition.ColorTint))
		{
			// Lerp with t = deltaTime closes that fraction of the remaining gap, e.g. with
			// deltaTime 0.02 a channel at 0 heading for 1 reads 0.02, then 0.0396; Color.Lerp
			// clamps t to 1, so a deltaTime of 1 or more snaps to the target. Once IsEqualTo with
			// 0.001 holds, no further steps are taken.
			if (active && !tempObserver.buttonImage.color.IsEqualTo(GetColorTintTransition().ActiveColor, 0.001f))
			{
				tempObserver.buttonImage.color = Color.Lerp(tempObserver.buttonImage.color, GetColorTintTransition().ActiveColor, deltaTime);
			}
			else if (!active && !tempObserver.buttonImage.color.IsEqualTo(GetColorTintTransition().InactiveColor, 0.001f))
			{
				tempObserver.buttonImage.color = Color.Lerp(tempObserver.buttonImage.color, GetColorTintTransition().InactiveColor, deltaTime);
			}
		}
		if (ImageTransitionExtension.HasFlag(Transition, ImageTransition.Scale))
		{
			// Scale has no closeness check, so it keeps lerping on every call, even at the target.
			if (active)
			{
				tempObserver.transformImage.localScale = Vector3.Lerp(tempObserver.transformImage.localScale, GetScaleTransition().ActiveScale, deltaTime);
			}
			else
			{
				tempObserver.transformImage.localScale = Vector3.Lerp(tempObserver.transformImage.localScale, GetScaleTransition().InactiveScale, deltaTime);
			}
		}
		if (ImageTransitionExtension.HasFlag(Transition, ImageTransition.SpriteSwap))
		{
			// The sprite switches at once instead of easing.
			tempObserver.buttonImage.sprite = active ? GetSpriteSwapTransition().ActiveSprite : GetSpriteSwapTransition().InactiveSprite;
		}
	}

	/// <summary>
	/// Copies the data only for flags set here and leaves the target's Transition flags untouched,
	/// so the target's own flags still decide which data is applied.
	/// </summary>
	private void SetTransition(ActivableImage activableImage)
	{
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.ColorTint))
		{
			activableImage.Transitor.SetColorTintTransition(colorTintData);
		}
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.Animation))
		{
			activableImage.Transitor.SetAnimationTransition(animationData);
		}
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.SpriteSwap))
		{
			activableImage.Transitor.SetSpriteSwapTransition(spriteSwapData);
		}
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.Scale))
		{
			activableImage.Transitor.SetScaleTransition(scaleData);
		}
	}

	/// <summary>
	/// Copies all four data sets whatever the flags are, and Transition, which decides what the
	/// result applies.
	/// </summary>
	public static explicit operator ImageTransitor(ImageDependenceTransitor dependenceTransitor)
	{
		// A new transitor starts with no default sprite, so its first SetState records the image's
		// current sprite as the default.
		ImageTransitor result = new ImageTransitor();
		result.Transition = dependenceTransitor.transition;
		result.SetAnimationTransition(dependenceTransitor.animationData);
		result.SetColorTintTransition(dependenceTransitor.colorTintData);
		result.SetSpriteSwapTransition(dependenceTransitor.spriteSwapData);
		result.SetScaleTransition(dependenceTransitor.scaleData);
		return result;
	}
}

/// <summary>
/// Data for a flag is read only when that flag is set in Transition, so data for unset flags can
/// stay null.
/// </summary>
[System.Serializable]
public sealed class ImageTransitor
{
	[SerializeField]
	private Sprite defaultSprite;
	[SerializeField]
	private ImageTransition transition;
	[SerializeField]
	private SpriteSwapData spriteSwapData;
	[SerializeField]
	private ColorTintData colorTintData;
	[SerializeField]
	private AnimationData animationData;
	[SerializeField]
	private ScaleData scaleData;

	public ImageTransition Transition
	{
		get
		{
			return transition;
		}
		set
		{
			if (transition != value)
			{
				transition = value;
			}
		}
	}

	/// <summary>
	/// With SpriteSwap set, the active sprite represents the transitor; otherwise the remembered
	/// default sprite does.
	/// </summary>
	public Sprite Sprite
	{
		get
		{
			if (ImageTransitionExtension.HasFlag(transition, ImageTransition.SpriteSwap))
			{
				return spriteSwapData.ActiveSprite;
			}
			return defaultSprite;
		}
	}

	/// <summary>
	/// Returns false for a null image; otherwise each enabled check must pass in turn, and the
	/// sprite is always checked. E.g. with ColorTint | Scale and activateState true, the color must
	/// equal ActiveColor, the sprite must be the default sprite and the local scale must be
	/// ActiveScale.
	/// </summary>
	public bool CheckState(Image image, bool activateState)
	{
		if (image == null)
		{
			return false;
		}

		bool result = true;

		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.ColorTint))
		{
			result = image.color == (activateState ? colorTintData.ActiveColor : colorTintData.InactiveColor);
		}
		if (result)
		{
			if (ImageTransitionExtension.HasFlag(transition, ImageTransition.SpriteSwap))
			{
				result = image.sprite == (activateState ? spriteSwapData.ActiveSprite : spriteSwapData.InactiveSprite);
			}
			else
			{
				result = image.sprite == defaultSprite;
			}
		}
		if (result && ImageTransitionExtension.HasFlag(transition, ImageTransition.Animation))
		{
		}
		if (result && ImageTransitionExtension.HasFlag(transition, ImageTransition.Scale))
		{
			result = image.transform.localScale == (activateState ? scaleData.ActiveScale : scaleData.InactiveScale);
		}
		return result;
	}

	/// <summary>
	/// The image must not be null. If no default sprite is set yet, the first call records the
	/// image's current sprite, so later calls without SpriteSwap restore that original.
	/// </summary>
	public void SetState(Image image, bool activateState)
	{
		if (null == defaultSprite)
		{
			SetDefaultSprite(image.sprite);
		}
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.ColorTint))
		{
			image.sprite = defaultSprite;
			image.color = activateState ? colorTintData.ActiveColor : colorTintData.InactiveColor;
		}
		// Runs after the tint branch and sets the sprite in every case: the swap sprite when
		// SpriteSwap is set, the default sprite when it is not.
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.SpriteSwap))
		{
			image.sprite = activateState ? spriteSwapData.ActiveSprite : spriteSwapData.InactiveSprite;
		}
		else
		{
			image.sprite = defaultSprite;
		}
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.Animation))
		{
		}
		if (ImageTransitionExtension.HasFlag(transition, ImageTransition.Scale))
		{
			image.transform.localScale = activateState ? scaleData.ActiveScale : scaleData.InactiveScale;
		}
	}

	public void SetAnimationTransition(AnimationData animationData)
	{
		this.animationData = animationData;
	}

	public void SetColorTintTransition(ColorTintData colorTintData)
	{
		this.colorTintData = colorTintData;
	}

	public void SetDefaultSprite(Sprite sprite)
	{
		defaultSprite = sprite;
	}

	public Sprite GetDefaultSprite()
	{
		return defaultSprite;
	}
	public void SetSpriteSwapTransition(SpriteSwapData spriteSwapData)
	{
		this.spriteSwapData = spriteSwapData;
	}

	public void SetScaleTransition(ScaleData scaleData)
	{
		this.scaleData = scaleData;
	}

	public static implicit operator Sprite(ImageTransitor transitor)
	{
		return transitor.Sprite;
	}

	/// <summary>
	/// The flags are combined, and for each resulting flag the right operand's data is used if it
	/// has that flag, otherwise the left's; the right default sprite wins unless it is null. E.g.
	/// left ColorTint plus right SpriteSwap | Scale yields all three flags, with the tint from the
	/// left and the swap and scale data from the right.
	/// </summary>
	public static ImageTransitor operator +(ImageTransitor left, ImageTransitor right)
	{
		ImageTransitor result = new ImageTransitor();
		result.Transition = left.Transition | right.Transition;
		if (ImageTransitionExtension.HasFlag(result.Transition, ImageTransition.Animation))
		{
			if (ImageTransitionExtension.HasFlag(right.Transition, ImageTransition.Animation))
			{
				result.SetAnimationTransition(right.animationData);
			}
			else
			{
				result.SetAnimationTransition(left.animationData);
			}
		}
		if (ImageTransitionExtension.HasFlag(result.Transition, ImageTransition.ColorTint))
		{
			if (ImageTransitionExtension.HasFlag(right.Transition, ImageTransition.ColorTint))
			{
				result.SetColorTintTransition(right.colorTintData);
			}
			else
			{
				result.SetColorTintTransition(left.colorTintData);
			}
		}
		if (ImageTransitionExtension.HasFlag(result.Transition, ImageTransition.SpriteSwap))
		{
			if (ImageTransitionExtension.HasFlag(right.Transition, ImageTransition.SpriteSwap))
			{
				result.SetSpriteSwapTransition(right.spriteSwapData);
			}
			else
			{
				result.SetSpriteSwapTransition(left.spriteSwapData);
			}
		}
		if (ImageTransitionExtension.HasFlag(result.Transition, ImageTransition.Scale))
		{
			if (ImageTransitionExtension.HasFlag(right.Transition, ImageTransition.Scale))
			{
				result.SetScaleTransition(right.scaleData);
			}
			else
			{
				result.SetScaleTransition(left.scaleData);
			}
		}
		if (null != right.defaultSprite)
		{
			result.SetDefaultSprite(right.defaultSprite);
		}
		else
		{
			result.SetDefaultSprite(left.defaultSprite);
		}
		return result;
	}

	[System.Serializable]
	public class SpriteSwapData
	{
		[SerializeField]
		private Sprite activeSprite;
		[SerializeField]
		private Sprite inactiveSprite;

		public SpriteSwapData(Sprite activeSprite, Sprite inactiveSprite)
		{
			this.activeSprite = activeSprite;
			this.inactiveSprite = inactiveSprite;
		}

		public Sprite ActiveSprite
		{
			get
			{
				return activeSprite;
			}
		}
		public Sprite InactiveSprite
		{
			get
			{
				return inactiveSprite;
			}
		}
	}

	/// <summary>
	/// Colors are read from PaletteColor assets on each access, so editing an asset changes every
	/// tint that uses it.
	/// </summary>
	[System.Serializable]
	public class ColorTintData
	{
		[SerializeField]
		private Cymefen.CustomizableUI.PaletteColor activeColor;
		[SerializeField]
		private Cymefen.CustomizableUI.PaletteColor inactiveColor;

		public Color ActiveColor
		{
			get
			{
				return activeColor;
			}
		}
		public Color InactiveColor
		{
			get
			{
				return inactiveColor;
			}
		}
	}

	[System.Serializable]
	public class AnimationData
	{
		public AnimationData()
		{
		}
	}

	[System.Serializable]
	public class ScaleData
	{
		/// <summary>
		/// Both scales default to one, so an untouched ScaleData keeps the size unchanged in either
		/// state.
		/// </summary>
		[SerializeField]
		private Vector3 activeScale = Vector3.one;
		[SerializeField]
		private Vector3 inactiveScale = Vector3.one;

		public Vector3 ActiveScale
		{
			get
			{
				return activeScale;
			}
		}
		public Vector3 InactiveScale
		{
			get
			{
				return inactiveScale;
			}
		}
	}
}

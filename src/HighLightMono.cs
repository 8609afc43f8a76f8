/*
 * Tints a UI Image or RawImage by swapping in a copied material whose color is set to one grey
 * value for red, green and blue. When the value reaches exactly 1, it puts the earlier material
 * back. Awake takes the Image first and falls back to the RawImage. It then installs either one
 * material shared by every instance (bUseCommonMat) or a copy for this instance. ToHighLight,
 * ToReverse and FromTo only store a target and a direction; Update then moves fValue in fixed
 * 0.05-second ticks and passes each value to SetHighLight. The static Set and Reverse helpers work
 * on a GameObject, and optionally on its children, without adding the component, and use the same
 * static materials.
 */
using UnityEngine;
using System;
using SLua;
using UnityEngine.UI;
using Utils;
using UI.Controller;
using sluaAux;

[CustomLuaClass]
[DisallowMultipleComponent]
public class HighLightMono : MonoBehaviour
{
	/// <summary>
	/// When true, every instance that uses it writes into the one static tint material, so a color
	/// set by one instance shows on all of them.
	/// </summary>
	public bool bUseCommonMat = true;
	/// <summary>
	/// Current grey level for red, green and blue; it is also the start point of the next animated
	/// run.
	/// </summary>
	public float fValue = 0.0f;
	private Image sprite;
	private RawImage raw_sprite;

	private Color tmpColor;
	
	/// <summary>
	/// Shared tint material, copied once from the first graphic that needs it and not destroyed
	/// anywhere in this class.
	/// </summary>
	static Material tmpCommonMat = null;
	/// <summary>
	/// Captured from the first graphic seen by any instance or static call; each later restore puts
	/// this same material back, whatever that graphic had before.
	/// </summary>
	static Material reverseMat = null;
	private Material tmpMyMat = null;

	/// <summary>
	/// Animation state: fStep is +1, -1 or 0 for idle, and each tick adds fStep * fChangeSpeed to
	/// fValue until it reaches or passes fToValue.
	/// </summary>
	private float fChangeSpeed = 0.0f;
	private float fToValue = 0.0f;
	private float fStep = 0.0f;
	private float fDeltaTime = 0.0f;

	void Awake()
	{
		sprite = transform.GetComponent<Image>();
		if (sprite == null)
		{
			raw_sprite = transform.GetComponent<RawImage>();
		}
		// With neither graphic the component stays inert; SetHighLight and the public animation
		// methods check the same condition and return.
		if (sprite == null && raw_sprite == null)
		{
			return;
		}
		if (reverseMat == null)
		{
			reverseMat = sprite != null ? sprite.material : raw_sprite.material;
		}

		if (bUseCommonMat)
		{
			if (tmpCommonMat == null)
			{
				tmpCommonMat = sprite != null ? new Material(sprite.material) : new Material(raw_sprite.material);
			}
			if (sprite != null)
			{
				sprite.material = tmpCommonMat;
			}
			if (raw_sprite != null)
			{
				raw_sprite.material = tmpCommonMat;
			}
		}
		else
		{
			tmpMyMat = sprite != null ? new Material(sprite.material) : new Material(raw_sprite.material);
			if (sprite != null)
			{
				sprite.material = tmpMyMat;
			}
			if (raw_sprite != null)
			{
				raw_sprite.material = tmpMyMat;
			}
		}
	}

	void Update()
	{
		if (fStep != 0.0f)
		{
			fDeltaTime += Time.deltaTime;
			// Values advance in ticks of at least 0.05 s rather than every frame; e.g. speed 0.3
			// from 0.2 toward 1.0 gives 0.5, then 0.8, then 1.1, which is clamped to 1.0 on the
			// third tick.
			if (fDeltaTime >= 0.05f)
			{
				fDeltaTime = 0.0f;
				fValue += fStep * fChangeSpeed;
				if (fStep < 0.0f)
				{
					if (fValue <= fToValue)
					{
						fValue = fToValue;
						fStep = 0.0f;
					}
				}
				else if (fStep > 0.0f)
				{
					if (fValue >= fToValue)
					{
						fValue = fToValue;
						fStep = 0.0f;
					}
				}
				SetHighLight(fValue);
			}
		}
	}

	/// <summary>
	/// Writes val into fValue and into the active tint material's color, then chooses the material
	/// for the graphic; any value other than exactly 1 puts the tint material back, undoing an
	/// earlier restore.
	/// </summary>
	private void SetHighLight(float val)
	{
		if (sprite == null && raw_sprite == null)
		{
			return;
		}
		fValue = val;

		tmpColor.r = val;
		tmpColor.g = val;
		tmpColor.b = val;
		tmpColor.a = 1f;

		if (bUseCommonMat)
		{
			tmpCommonMat.color = tmpColor;
		}
		else
		{
			tmpMyMat.color = tmpColor;
		}
		// Only an exact 1.0 swaps back to reverseMat, and any other value puts the tint material back.
		// An animated run lands on exactly 1.0 because of the clamp to fToValue.
		if (val == 1.0f)
		{
			if (sprite != null && reverseMat != null)
			{
				sprite.material = reverseMat;
			}
			if (raw_sprite != null && reverseMat != null)
			{
				raw_sprite.material = reverseMat;
			}
		}
		else
		{
			if (sprite != null)
			{
				sprite.material = bUseCommonMat ? tmpCommonMat : tmpMyMat;
			}
			if (raw_sprite != null)
			{
				raw_sprite.material = bUseCommonMat ? tmpCommonMat : tmpMyMat;
			}
		}
	}

	/// <summary>
	/// Only the copy made for this instance is destroyed; the static shared and restore materials
	/// outlive every instance.
	/// </summary>
	void OnDestroy()
	{
		if (tmpMyMat != null)
		{
			Destroy(tmpMyMat);
		}
	}

	/// <summary>
	/// With speed 0 or below the value is applied at once. Otherwise only the target and direction
	/// are stored, computed from the current fValue, so a new run started mid-animation continues
	/// from where the last one stopped.
	/// </summary>
	public void ToHighLight(float val, float speed)
	{
		if (sprite == null && raw_sprite == null)
		{
			return;
		}
		if (speed <= 0)
		{
			SetHighLight(val);
			return;
		}

		fToValue = val;
		fStep = (fValue < val) ? 1 : -1;
		fChangeSpeed = speed;
	}

	public void ToReverse(float speed)
	{
		if (sprite == null && raw_sprite == null)
		{
			return;
		}
		if (speed <= 0)
		{
			SetHighLight(1.0f);
			return;
		}
		
		fToValue = 1.0f;
		fStep = (fValue < 1.0f) ? 1 : -1;
		fChangeSpeed = speed;
	}

	public void FromTo(float fromVal, float toVal, float speed)
	{
		if (sprite == null && raw_sprite == null)
		{
			return;
		}
		if (speed <= 0)
		{
			SetHighLight(toVal);
			return;
		}
		// Jumping to fromVal first makes the direction below come from it rather than from the old
		// value.
		SetHighLight(fromVal);
		fToValue = toVal;
		fStep = (fValue < toVal) ? 1 : -1;
		fChangeSpeed = speed;
	}

	/// <summary>
	/// Returns the existing component or adds one; adding one runs Awake, which swaps in a tint
	/// material.
	/// </summary>
	public static HighLightMono GetComponent(GameObject obj)
	{
		HighLightMono hlm = obj.GetComponent<HighLightMono>();
		if (hlm == null)
		{
			hlm = obj.AddComponent<HighLightMono>();
		}
		return hlm;
	}

	/// <summary>
	/// Always uses the shared material, whatever any instance's bUseCommonMat says, and sets its
	/// color, which changes every graphic currently holding that material.
	/// </summary>
	static void SetOne(Image sprite, RawImage raw_sprite, float val)
	{
		if (sprite == null && raw_sprite == null)
		{
			return;
		}
		if (reverseMat == null)
		{
			reverseMat = sprite != null ? sprite.material : raw_sprite.material;
		}

		if (tmpCommonMat == null)
		{
			tmpCommonMat = sprite != null ? new Material(sprite.material) : new Material(raw_sprite.material);
		}
		if (sprite != null)
		{
			sprite.material = tmpCommonMat;
		}
		if (raw_sprite != null)
		{
			raw_sprite.material = tmpCommonMat;
		}
		tmpCommonMat.color = new Color(val, val, val, 1f);
	}
	
	/// <summary>
	/// With bRecursion, each active Image and RawImage on obj and its children is tinted; without
	/// it, only obj's Image is tinted, or its RawImage if it has no Image.
	/// </summary>
	public static void Set(GameObject obj, float val, bool bRecursion)
	{
		if (bRecursion)
		{
			Image[] sprites = obj.GetComponentsInChildren<Image>();
			RawImage[] rawSprites = obj.GetComponentsInChildren<RawImage>();
			if (sprites != null && sprites.Length > 0)
			{
				for (int i = 0; i < sprites.Length; i++)
				{
					SetOne(sprites[i], null, val);
				}
			}
			if (rawSprites != null && rawSprites.Length > 0)
			{
				for (int i = 0; i < rawSprites.Length; i++)
				{
					SetOne(null, rawSprites[i], val);
				}
			}
		}
		else
		{
			Image sprite = obj.GetComponent<Image>();
			RawImage raw_sprite = null;
			if (sprite == null)
			{
				 raw_sprite = obj.GetComponent<RawImage>();	
			}
			
			SetOne(sprite, raw_sprite, val);
		}
	}

	static void ReverseOne(Image sprite, RawImage raw_sprite)
	{
		if (sprite == null && raw_sprite == null)
		{
			return;
		}
		if (sprite != null)
		{
			sprite.material = reverseMat;
		}
		if (raw_sprite != null)
		{
			raw_sprite.material = reverseMat;
		}
	}
	public static void Reverse(GameObject obj, bool bRecursion)
	{
		// Does nothing until some graphic has captured reverseMat; after that, every graphic it
		// touches gets that one material.
		if (reverseMat == null) {return;}
		if (bRecursion)
		{
			Image[] sprites = obj.GetComponentsInChildren<Image>();
			RawImage[] rawSprites = obj.GetComponentsInChildren<RawImage>();
			if (sprites != null && sprites.Length > 0)
			{
				for (int i = 0; i < sprites.Length; i++)
				{
					ReverseOne(sprites[i], null);
				}
			}
			if (rawSprites != null && rawSprites.Length > 0)
			{
				for (int i = 0; i < rawSprites.Length; i++)
				{
					ReverseOne(null, rawSprites[i]);
				}
			}
		}
		else
		{
			Image sprite = obj.GetComponent<Image>();
			RawImage raw_sprite = null;
			if (sprite == null)
			{
				 raw_sprite = obj.GetComponent<RawImage>();	
			}
			
			ReverseOne(sprite, raw_sprite);
		}
	}

	/// <summary>
	/// The static wrappers add the component when it is missing, so the first call also installs
	/// the tint material.
	/// </summary>
	public static void ToHighLight(GameObject obj, float val, float speed)
	{
		GetComponent(obj).ToHighLight(val, speed);
	}

	public static void ToReverse(GameObject obj, float speed)
	{
		GetComponent(obj).ToReverse(speed);
	}

	public static void FromTo(GameObject obj, float fromVal, float toVal, float speed)
	{
		GetComponent(obj).FromTo(fromVal, toVal, speed);
	}
}

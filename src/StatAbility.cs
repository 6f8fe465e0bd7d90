using UnityEngine;

/// <summary>
/// A stat kept between 0 and maxValue. Crossing lowValue down calls OnLowValue once, and rising
/// back to it calls OnNormalValue once.
/// </summary>
public class StatAbility : PassiveAbility
{
	public float[] perLevelMaxValue;
	public float maxValue = 100f;
	public float lowValue = 20f;

	float value;
	bool low;

	public float Value
	{
		get { return value; }
		set
		{
			this.value = Mathf.Clamp(value, 0f, maxValue);
			if (!low && this.value < lowValue)
			{
				low = true;
				OnLowValue();
			}
			else if (low && this.value >= lowValue)
			{
				low = false;
				OnNormalValue();
			}
		}
	}

	protected override void Start()
	{
		base.Start();
		UpdateLevel();
		value = maxValue;
	}

	public override void UpdateLevel()
	{
		base.UpdateLevel();
		if (perLevelMaxValue != null && level < perLevelMaxValue.Length)
		{
			maxValue = perLevelMaxValue[level];
		}
	}

	public void UpdateToMaxValue()
	{
		Value = maxValue;
	}

	protected virtual void OnLowValue()
	{
	}

	protected virtual void OnNormalValue()
	{
	}
}

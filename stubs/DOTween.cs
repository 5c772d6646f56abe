/*
 * Stand-in for the DOTween tweening library, which no registry serves: the Ease curves that the
 * scripts name and DOVirtual.EasedValue, computed for real. The overshoot shapes the Back eases.
 */
using System;

namespace DG.Tweening {

public enum Ease {
	InOutSine,
	OutSine,
	InCubic,
	OutCubic,
	InOutCubic,
	InQuart,
	OutQuint,
	OutCirc,
	InBack,
	OutBack,
	OutElastic,
}

public static class DOVirtual {
	/// <summary>The value between from and to at the eased point of t, which is held to 0..1.</summary>
	public static float EasedValue (float from, float to, float t, Ease ease, float overshoot = 1.70158f)
	{
		t = Math.Clamp(t, 0, 1);
		float u = 1 - t;
		float e = ease switch {
			Ease.InOutSine => (1 - MathF.Cos(MathF.PI * t)) / 2,
			Ease.OutSine => MathF.Sin(MathF.PI * t / 2),
			Ease.InCubic => t * t * t,
			Ease.OutCubic => 1 - u * u * u,
			Ease.InOutCubic => t < 0.5f ? 4 * t * t * t : 1 - 4 * u * u * u,
			Ease.InQuart => t * t * t * t,
			Ease.OutQuint => 1 - u * u * u * u * u,
			Ease.OutCirc => MathF.Sqrt(1 - u * u),
			Ease.InBack => t * t * ((overshoot + 1) * t - overshoot),
			Ease.OutBack => 1 - u * u * ((overshoot + 1) * u - overshoot),
			Ease.OutElastic => t == 0 || t == 1 ? t : MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * 2 * MathF.PI / 3) + 1,
			_ => t,
		};
		return from + (to - from) * e;
	}
}
}

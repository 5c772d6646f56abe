/*
 * Stand-in for the BloomPro image effect of the renderer (not rebuilt): nothing is drawn, the effect
 * is only on or off through enabled.
 */
using UnityEngine;

public class BloomPro : MonoBehaviour {}

namespace BloomProNS {
	public enum EffectsQuality { Fastest, Normal, High }
}

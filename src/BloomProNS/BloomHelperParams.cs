/*
 * Serializable bloom settings: threshold, intensity, blur softness and an EffectsQuality level,
 * each limited by its Range slider in the Inspector.
 */
using System;
using UnityEngine;

namespace BloomProNS
{
    [Serializable]
    public class BloomHelperParams
    {
        [Range(0, 0.99f)]
        public float BloomThreshold = 0.8f; // Threshold for intensity above which efect applies

        [Range(0, 3)]
        public float BloomIntensity = 1.5f;

        [Range(0.01f, 3)]
        public float BloomSoftness = 0.5f; // Amount of blur applied

        public EffectsQuality Quality;
    }
}

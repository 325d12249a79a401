using UnityEngine;

/// <summary>
/// AI Brake Zone.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/RCC AI Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {
    /// <summary>
    /// Speed the AI is meant to slow to inside this zone, in the units the AI controller uses.
    /// </summary>
    public float targetSpeed = 50f;
}

using UnityEngine;

/// <summary>
/// Marks the time-trial timer; GameplayScript hides its parent panel in arcade mode.
/// </summary>
public class TimeTrialScript : MonoBehaviour {
}

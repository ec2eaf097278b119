using UnityEngine;

/// <summary>
/// The medicine tutorial's state: UseMedecine marks it complete when a pack is used while it is active.
/// </summary>
public class MedicineTutorial : MonoBehaviour {
	public bool tutorActive;
	public bool tutorComplete;
}

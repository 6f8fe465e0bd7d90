using UnityEngine;

/// <summary>
/// Cooldown overlay under an ability button; ActiveAbility shows it while the ability is on.
/// </summary>
public class btnCd : MonoBehaviour
{
}

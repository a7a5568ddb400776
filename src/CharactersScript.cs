using UnityEngine;

/// <summary>
/// The citizens' own script. MaxController disables it when it fells a citizen; nothing else
/// calls it.
/// </summary>
public class CharactersScript : MonoBehaviour {
}

using UnityEngine;

/// <summary>
/// Marks a boss that the AI drives. The bosses add it only when AiCharacter is set.
/// </summary>
public class AICharacterBoss : MonoBehaviour {
}

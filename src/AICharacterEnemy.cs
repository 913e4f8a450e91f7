using UnityEngine;

/// <summary>
/// Marks an enemy that the AI drives. EnemyDao adds it only when AiCharacter is set.
/// </summary>
public class AICharacterEnemy : MonoBehaviour {
}

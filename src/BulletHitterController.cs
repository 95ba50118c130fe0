using UnityEngine;

/// <summary>
/// Marks a flying object that bullets can hit; EnemyFinder looks for it.
/// </summary>
public class BulletHitterController : MonoBehaviour
{
}

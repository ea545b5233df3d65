/*
 * On death, spawns an enemy explosion where the ship stands and recycles it.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour
{
    public int scoreEnemy;

    public void EnemyDie()
    {
        healthBar.Instance.ExplosionEnemy.Spawn(transform.position, transform.rotation);
        gameObject.Recycle();
    }
}

/*
 * Drives a pooled health pickup that falls slowly under reduced gravity. After it touches a
 * "magnet" trigger, it turns kinematic and moves toward the player each frame. Touching an "Eat"
 * trigger adds 20 health, refreshes the health bar with the current-to-maximum ratio, returns the
 * pickup to its pool and spawns a healing effect. OnEnable resets its speed, parent, physics and
 * attraction flag on each reuse.
 */
using UnityEngine;

public class TangMau : MonoBehaviour
{
    public Rigidbody2D rigd;
    public float speed = 10;
    public bool duoi;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Eat")
        {
            ManagerController.Instance.cur_Health += 20;
            healthBar.Instance.calhealth = ManagerController.Instance.cur_Health / healthBar.Instance.max_Health;
            healthBar.Instance.setHealthBar(healthBar.Instance.calhealth);
            gameObject.Recycle();
            // The effect is placed at the other collider's position, so it appears where the
            // pickup was collected.
            EffectManager.Ins.hoimau.Spawn(other.transform.position, other.transform.rotation);
        }
        else if(other.tag=="magnet")
        {
            duoi = true;
        }
    }
    private void OnEnable()
    {
        speed = 4;
        transform.SetParent(ManagerController.Instance.Trans);
        rigd = GetComponent<Rigidbody2D>();
        rigd.isKinematic = false;
        rigd.gravityScale = 0.2f;
        duoi = false;
    }
    private void Update()
    {
        if (duoi== true)
        {
            var step = speed * Time.deltaTime;
            // Going kinematic with zero velocity stops gravity from fighting the manual movement
            // below.
            rigd.isKinematic = true;
            rigd.velocity = Vector2.zero;
            rigd.gravityScale = 0;
            if (PlayerControler.Ins.gameObject.activeSelf == true)
            {
                // MoveTowards never overshoots the target. At speed 4 and 60 frames per second,
                // the pickup closes about 0.067 units per frame.
                transform.position = Vector2.MoveTowards(transform.position, PlayerControler.Ins.gameObject.transform.position, step);
            }
            
        }
    }
}

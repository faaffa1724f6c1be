using UnityEngine;

/// <summary>
/// Enemy bullet: moves by Dir each second and hurts the player it touches.
/// </summary>
public class 怪物弓箭 : MonoBehaviour
{
    public int 伤害;
    public Vector3 Dir;

    private void Update()
    {
        transform.position += Dir * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.GetComponent<HealthController>().GetHurt(伤害);
            Destroy(gameObject);
        }
    }
}

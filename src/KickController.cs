/*
 * Applies kick hits reported by this object's CharacterController. When this object is not tagged
 * "EnemyKick", hitting an "Enemy" whose EnemyHealthController is a car costs that enemy 25 health,
 * and a hit at 25 or less zeroes it and calls OnFire. When tagged "EnemyKick", touching a "Player"
 * lowers GlobalGameHandler.damage_player by 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class KickController : MonoBehaviour {

    public GameObject Sparks;

    public float kickForce = 100f;
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnControllerColliderHit(ControllerColliderHit col)
    {
        Debug.Log("I m in collision");

        if (col.gameObject.GetComponent<EnemyHealthController>() != null)
        {
            Debug.Log("col.gameObject.GetComponent<EnemyHealthController> ().IsCar" + col.gameObject.GetComponent<EnemyHealthController>().IsCar);
        }
        Debug.Log("this.transform.tag" + this.transform.tag);
        Debug.Log("col.gameObject.tag" + col.gameObject.tag);
        if (this.transform.tag != "EnemyKick")
        {
            Debug.Log("I m in collision");
            if (col.gameObject.tag == "Enemy")
            {
                // Exceptions, such as from an Enemy-tagged object without an
                // EnemyHealthController, are swallowed, so such hits simply do nothing.
                try
                {
                    if (col.gameObject.GetComponent<EnemyHealthController>().IsCar)
                    {
                        // From full health, kicks take it 100 to 75 to 50 to 25. The fourth kick
                        // sees 25 ≤ 25, sets 0 and calls OnFire, which removes the car one second
                        // later.
                        if (col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue <= 25)
                        {
                            col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue = 0;
                            col.collider.gameObject.GetComponent<EnemyHealthController>().OnFire();
                        }
                        else
                        {
                            col.collider.gameObject.GetComponent<EnemyHealthController>().healthValue -= 25;
                        }
                    }
                }
                catch
                {

                }
            }
        }
        else
        {
            Debug.Log("I m in collision2");
            if (col.collider.tag == "Player")
            {
                // This deducts on every reported contact, so a sustained touch keeps lowering the
                // value.
                GlobalGameHandler.damage_player -= 2;
            }
        }   
        Debug.Log("I m in collision3");
    }
}

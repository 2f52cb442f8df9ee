/*
 * Handles the ball's trigger contacts: on touching an object tagged "Ground" or "Cars", it
 * destroys the ball and reports the miss or hit to BallLauncher, which scores it and starts the
 * next round.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour
{
    int count;
    int t;

    public delegate void resetBall();
    public static event resetBall groundHitParticles;
    public static event resetBall carHitParticles;

    private void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.tag == "Ground")
        {
            print(other.gameObject.name);

            Destroy(gameObject);
            FindObjectOfType<BallLauncher>().playParticlesGround();
        }

        if (other.gameObject.tag == "Cars")
        {
            print(other.gameObject.name);
                Destroy(gameObject);
            
            FindObjectOfType<BallLauncher>().playParticlesCar();
        }
    }
}
